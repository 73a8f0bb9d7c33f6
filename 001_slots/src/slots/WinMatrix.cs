 
namespace slots 
{ 
    /// <summary> 
    /// Win matrix 
    /// </summary> 
    public class WinMatrix 
    { 
        /// <summary> 
        /// Enumeration of winning matrix 
        /// </summary> 
        public enum WinMatrixEnum 
        { 
            /// <summary>
            /// Numeric values do not follow name order: 3c is 4 and 3b is 5. The constructor maps
            /// by name.
            /// </summary>
            NonWinMatrix = 0, 
            WinMatrix2a = 1, 
            WinMatrix2b = 2, 
            WinMatrix3a = 3, 
            WinMatrix3c = 4, 
            WinMatrix3b = 5, 
            WinMatrix4a = 6, 
            WinMatrix4b = 7, 
            WinMatrix5a = 8
        } 
         
        /// <summary> 
        /// Win matrix type 
        /// </summary> 
        private WinMatrixEnum wmEnum; 
         
        /// <summary> 
        /// Winning combinations 
        /// </summary> 
        private bool[] winArray = new bool[5]; 
         
        /// <summary> 
        /// Matrix cost 
        /// </summary> 
        private int matrixCost; 

        /// <summary>
        /// This is the shared static pattern, not a copy. Writing into it changes every matrix of
        /// that type.
        /// </summary>
        public bool[] WinArray 
        { 
            get { return winArray; } 
        } 

        public WinMatrixEnum WinMatrixType 
        { 
            get { return wmEnum; } 
        } 

        /// <summary> 
        /// Matrix cost 
        /// </summary> 
        public int MatrixCost 
        { 
            get { return matrixCost; } 
            // Costs are set after cloning, so each symbol's collection can pay differently for the
            // same pattern.
            set { matrixCost = value; } 
        } 
 
        /// <summary> 
        /// Winning matrix for the two symbols 
        /// </summary> 
        private static bool[] winMatrix2a = new bool[5] 
        { 
            true, true, false, false, false 
        }; 
 
        /// <summary> 
        /// Winning matrix for the two symbols 
        /// </summary> 
        private static bool[] winMatrix2b = new bool[5] 
        { 
            false, false, false, true, true 
        }; 
 
        /// <summary> 
        /// Winning matrix for the three symbols 
        /// </summary> 
        private static bool[] winMatrix3a =  new bool[5] 
        { 
            true, true, true, false, false 
        }; 
 
        /// <summary> 
        /// Winning matrix for the three symbols 
        /// </summary> 
        private static bool[] winMatrix3b = new bool[5] 
        { 
            false, false, true, true, true 
        }; 
 
        /// <summary> 
        /// Winning matrix for the three symbols 
        /// </summary> 
        private static bool[] winMatrix3c = new bool[] 
        { 
            false, true, true, true, false 
        }; 
 
        /// <summary> 
        /// Winning matrix for the four symbols 
        /// </summary> 
        private static bool[] winMatrix4a = new bool[5] { true, true, true, true, false }; 
 
        /// <summary> 
        /// Winning matrix for the four symbols 
        /// </summary> 
        private static bool[] winMatrix4b = new bool[5] { false, true, true, true, true }; 
 
        /// <summary> 
        /// Winning matrix for the five symbols 
        /// </summary> 
        private static bool[] winMatrix5a = new bool[5] { true, true, true, true, true }; 

        /// <summary> 
        /// Constructor 
        /// </summary> 
        /// <param name="winMatrix">Winning matrix</param> 
        /// <param name="matrixCost">Matrix cost</param> 
        public WinMatrix(WinMatrixEnum winMatrix, int matrixCost) 
        { 
            this.matrixCost = matrixCost; 
            this.wmEnum = winMatrix; 
             
            switch (winMatrix) 
            { 
                // Only the reference is assigned, so all matrices of one type share one static
                // array.
                case WinMatrixEnum.WinMatrix2a: winArray = winMatrix2a; break; 
                case WinMatrixEnum.WinMatrix2b: winArray = winMatrix2b; break; 
                case WinMatrixEnum.WinMatrix3a: winArray = winMatrix3a; break; 
                case WinMatrixEnum.WinMatrix3b: winArray = winMatrix3b; break; 
                case WinMatrixEnum.WinMatrix4a: winArray = winMatrix4a; break; 
                case WinMatrixEnum.WinMatrix3c: winArray = winMatrix3c; break; 
                case WinMatrixEnum.WinMatrix4b: winArray = winMatrix4b; break; 
                case WinMatrixEnum.WinMatrix5a: winArray = winMatrix5a; break; 
                // NonWinMatrix keeps the initial all-false array. Check then returns true for
                // every line.
                default: break; 
            } 
        } 
 
        /// <summary> 
        /// Resume the test data win matrix 
        /// </summary> 
        /// <param name="array">Test data</param> 
        /// <returns>If the win matrix win the test data true, otherwise false</returns> 
        public bool Check(bool[] array) 
        { 
            // Every position the pattern requires must be set in the mask. Extra set positions are
            // ignored. For example, the mask T, T, T, T, F passes 3a, 3c and 4a but fails 3b, 4b
            // and 5a. The mask needs at least five entries.
            for (int i = 0; i< 5; i++) 
            { 
                if (winArray[i] && !array[i]) 
                { 
                    return false; 
                } 
            } 
            return true; 
        } 
    } 
} 
