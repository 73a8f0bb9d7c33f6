 
namespace slots 
{ 
    /// <summary> 
    /// The win Detail 
    /// </summary> 
    public class WinMarker 
    { 
        /// <summary> 
        /// Win  symbols 
        /// </summary> 
        public Symbol WinSymbol { get; set; } 
 
        /// <summary> 
        /// Win 
        /// </summary> 
        public int Win { get; set; } 
 
        /// <summary> 
        /// Win line 
        /// </summary> 
        public Line WinLine { get; set; } 

        /// <summary>
        /// Stores the given references without checking that the win fits the symbol and line.
        /// </summary>
        public WinMarker(Symbol s, int win, Line line) 
        { 
            WinSymbol = s; 
            Win = win; 
            WinLine = line; 
        } 
    } 
} 
