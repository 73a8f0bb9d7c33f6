using UnityEngine; 
 
namespace slots 
{      
    /// <summary>   
    /// Payment line based on five symbols   
    /// </summary>   
    public class Line   
    {   
 
        /// <summary>   
        /// Line   
        /// </summary>   
        private Symbol[] line = new Symbol[5];   
		
        /// <summary>
        /// Stays -1 when the constructor without an id is used.
        /// </summary>
        public int id = -1;
 
        /// <summary>   
        /// The line based on the name of symbols   
        /// </summary>   
        /// <param name="text_symbols_name">Name of symbols</param>   
        public Line(string[] text_symbols_name)   
        {   
            // Needs at least five names. Extra names are ignored, and an unknown name leaves a
            // null cell.
            for (int i = 0; i < 5; i++)   
            {   
                line[i] = Data.FindSymbol(text_symbols_name[i]);   
            }   
        }   

		public Line(string[] text_symbols_name, int id)
		{
		    this.id = id;
		    
		    for (int i = 0; i < 5; i++)
		    {
		        line[i] = Data.FindSymbol(text_symbols_name[i]);
		    }
		}


        /// <summary>   
        /// Get a symbol   
        /// </summary>   
        /// <param name="index">Index</param>   
        /// <returns>Symbol</returns>   
        public Symbol this[int index]   
        {   
            get  
            {   
                // Valid indexes are 0 to 4. Any other index throws IndexOutOfRangeException.
                return line[index];   
            }   
        }   

 
        /// <summary> 
        /// Convert symbols to bool-mask 
        /// </summary> 
        /// <param name="s">Use symbol</param> 
        /// <returns>Bool array</returns> 
        public bool[] GetBoolArray(Symbol s) 
        { 
             
            bool[] array = new bool[5]; 
            for (int i = 0; i< 5; i++) 
            { 
                // A cell counts when it is the very same instance as s, or when its name equals
                // s's wild name. For S4 on S4, S2, S9, S4, S4 the mask is T, T, F, T, T.
                if (this[i] == s || this[i].Name == s.Wild) 
                { 
                    array[i] = true; 
                } 
            } 
            return array; 
        } 

		public override string ToString()
		{
		    return string.Format("[{0}]:  {1} - {2} - {3} - {4} - {5}", id, this[0].ToString(), this[1].ToString(), this[2].ToString(), this[3].ToString(), this[4].ToString());
		}


        }   
} 
