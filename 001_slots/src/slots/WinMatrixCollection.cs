/*
 * Holds, per symbol, a list of win masks with one payout each, and scores a five-position match
 * mask against them. The constructor picks a static template list by type, copies it through
 * CloneMatrix so costs can be set without touching the shared templates, then assigns winCost
 * entries to the copies in template order. GetWinCost and GetWinMatrix both scan for masks covered
 * by the input and keep the highest cost, one returning the amount and the other the matrix that
 * gave it.
 */
using System; 
using System.Collections.Generic; 
 
namespace slots 
{ 
    /// <summary> 
    /// Collection of the WinMatrix 
    /// </summary> 
    public class WinMatrixCollection 
    { 
        /// <summary> 
        /// WinMatrixCollection Types 
        /// </summary> 
        public enum WinMatrixTypes 
        { 
            /// <summary>
            /// The number after Matrix is the shortest run that pays; double adds right-aligned
            /// runs, and triple also adds the middle run 1-3. The template lists for the first five
            /// values hold 4, 3, 7, 5 and 6 matrices.
            /// </summary>
            Matrix2_5 = 0, 
            Matrix3_5 = 1, 
            Matrix2_5double = 2, 
            Matrix3_5double = 3, 
            Matrix3_5triple = 4, 
            /// <summary>
            /// Has no template, so the constructor falls through to default and the collection
            /// stays empty.
            /// </summary>
            MatrixEmpty = 5 
        } 
         
        /// <summary> 
        /// List of win matrix 
        /// </summary> 
        private List<WinMatrix> winMatrixses = new List<WinMatrix>(); 
 
        /// <summary> 
        /// Winning matrix for the two symbols 
        /// </summary> 
        private static List<WinMatrix> winMatrixes2_5 = new List<WinMatrix>(new WinMatrix[] 
        { 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix2a, 0),  
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix5a, 0) 
        }); 
 
        /// <summary> 
        /// Winning matrix for the two symbols 
        /// </summary> 
        private static List<WinMatrix> winMatrixes2_5double = new List<WinMatrix>(new WinMatrix[] 
        { 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix2a, 0),  
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix2b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix5a, 0) 
        }); 
 
        /// <summary> 
        /// Winning matrix for the three symbols 
        /// </summary> 
        private static List<WinMatrix> winMatrixes3_5 = new List<WinMatrix>(new WinMatrix[] 
        { 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix5a, 0) 
        }); 
 
        /// <summary> 
        /// Winning matrix for the three symbols 
        /// </summary> 
        private static List<WinMatrix> winMatrixes3_5double = new List<WinMatrix>(new WinMatrix[] 
        { 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix5a, 0) 
        }); 

        /// <summary> 
        /// Winning matrix for the three symbols 
        /// </summary> 
        private static List<WinMatrix> winMatrixes3_5triple = new List<WinMatrix>(new WinMatrix[] 
        { 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix3c, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4a, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix4b, 0), 
            new WinMatrix(WinMatrix.WinMatrixEnum.WinMatrix5a, 0) 
        }); 

        /// <summary> 
        /// Constructor 
        /// </summary> 
        /// <param name="type">Type</param> 
        /// <param name="winCost">Array costs</param> 
        public WinMatrixCollection(WinMatrixTypes type, int[] winCost) 
        { 
            // Cloning matters because MatrixCost is settable: writing it on the static template
            // objects would make every symbol of the same type share the last costs written.
            switch (type) 
            { 
                case WinMatrixTypes.Matrix2_5: 
                    winMatrixses = CloneMatrix(winMatrixes2_5); 
                    break; 
                case WinMatrixTypes.Matrix2_5double: 
                    winMatrixses = CloneMatrix(winMatrixes2_5double); 
                    break; 
                case WinMatrixTypes.Matrix3_5: 
                    winMatrixses = CloneMatrix(winMatrixes3_5); 
                    break; 
                case WinMatrixTypes.Matrix3_5double: 
                    winMatrixses = CloneMatrix(winMatrixes3_5double); 
                    break;
                case WinMatrixTypes.Matrix3_5triple: 
                    winMatrixses = CloneMatrix(winMatrixes3_5triple); 
                    break;
                // MatrixEmpty and any unlisted value keep the empty list from the field
                // initialiser, so the loop below runs zero times and winCost is not read.
                default: 
                    break; 
            } 
             
            // winCost needs at least as many entries as the chosen list, in the same order (for
            // triple: 3a, 3b, 3c, 4a, 4b, 5a); fewer throws an index error, extra ones are
            // skipped.
            for (int i = 0; i < winMatrixses.Count; i++) 
            { 
                winMatrixses[i].MatrixCost = winCost[i]; 
            } 
        } 
         
        /// <summary> 
        /// Get the terms combinations 
        /// </summary> 
        /// <param name="array">Test data</param> 
        /// <returns>Value of win</returns> 
        public int GetWinCost(bool[] array) 
        { 
            // Starting at 0 means a matching mask with cost 0 or less never counts, and an empty
            // list or no match returns 0.
            int win = 0; 
            foreach (WinMatrix item in winMatrixses) 
            { 
                // Check passes when every true slot of the matrix is also true in array, so a
                // five-match satisfies every shorter mask too and the max keeps the biggest. E.g.
                // mask T,T,T,T,F with costs 2,2,2,5,5,20 matches 3a, 3c and 4a and returns 5.
                // Strict < keeps the first of equal costs.
                if (item.Check(array) && win < item.MatrixCost) 
                { 
                    win = item.MatrixCost; 
                } 
            } 
 
            return win; 
        } 

        /// <summary>
        /// Clone winning matrix
        /// </summary>
        /// <param name="matrix">List than cloning</param>
        /// <returns>Clone list</returns>
        public static List<WinMatrix> CloneMatrix(List<WinMatrix> matrix)
        {
            // New objects carry the same type and cost 0; the WinMatrix constructor points their
            // WinArray at the same static bool arrays, which are shared rather than copied.
            List<WinMatrix> result = new List<WinMatrix>();
            foreach (WinMatrix item in matrix)
            {
                result.Add(new WinMatrix(item.WinMatrixType, 0));
            }
                
            return result;
        }

        /// <summary> 
        /// Get the terms combinations 
        /// </summary> 
        /// <param name="array">Test data</param> 
        /// <returns>Winning matrix</returns> 
        public WinMatrix GetWinMatrix(bool[] array) 
        { 
            // Same scan as GetWinCost but returns the matrix; null exactly when GetWinCost would
            // return 0 for the same array.
            WinMatrix result = null; 
            int win = 0; 
            foreach (WinMatrix item in winMatrixses) 
            { 
                if (item.Check(array) && win < item.MatrixCost) 
                { 
                    win = item.MatrixCost; 
                    // Ties keep the matrix earlier in list order.
                    result = item;
                } 
            } 
 
            return result;
        } 
    } 
} 
