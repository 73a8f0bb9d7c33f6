/*
 * Static pay data for the slot game: a symbol list in which each entry pairs a name and an
 * optional wild name with a WinMatrixCollection of payouts, and nine payment-line patterns of five
 * values each, every value between 0 and 2. FindSymbol looks symbols up by name, which is how Line
 * turns names into Symbol objects.
 */
using System;  
using System.Collections.Generic;   
using UnityEngine; 
  
namespace slots   
{   
 
    /// <summary>   
    /// Data for the slots   
    /// </summary>   
    public class Data   
    {   
        /// <summary>
        /// S4 to S9 name S2 as their wild, so in Line.GetBoolArray an S2 counts as a match for
        /// them. In the triple layout the six costs map in order to runs 0-2, 2-4, 1-3, 0-3, 1-4
        /// and all five; e.g. S4 S4 S2 S4 S7 scored for S4 gives mask true,true,true,true,false,
        /// which matches 3a, 3c and 4a and pays 5. S1 uses MatrixEmpty, so its collection holds no
        /// matrices and every line scores 0 for it.
        /// </summary>
        public static List<Symbol> symbols = new List<Symbol>(new Symbol[]  
           {   
                new Symbol("S1",String.Empty, String.Empty, new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.MatrixEmpty, new int[] {10,10,100,100,1000,1000,10000})),
                new Symbol("S2", String.Empty, String.Empty,new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {100, 100,  100, 250, 250, 2500})),  
                new Symbol("S3", String.Empty, String.Empty, new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {100, 100,  100, 1000, 1000, 10000})),   
                new Symbol("S4", "S2","", new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {2, 2, 2, 5, 5, 20})),  
                new Symbol("S5", "S2", "",new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {5, 5, 5, 10, 10, 50})),  
                new Symbol("S6",  "S2","",new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {10, 10, 10, 50, 50, 100})),   
                new Symbol("S7",  "S2","",new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {20, 20, 20, 100, 100, 250})),  
                new Symbol("S8",  "S2","",new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {10, 10, 10, 50, 50, 75})),  
                new Symbol("S9",  "S2","",new WinMatrixCollection( WinMatrixCollection.WinMatrixTypes.Matrix3_5triple, new int[] {20, 20, 20, 50, 50, 150})) 
            }); 
						
 
        /// <summary> 
        /// Indexes of new lines 
        /// </summary> 
        public static byte[][] lineIndexes = new byte[][]   
        {   
            new byte[]{1,1,1,1,1 },   
            new byte[]{0,0,0,0,0},   
            new byte[]{2,2,2,2,2},   
            new byte[]{0,1,2,1,0},   
            new byte[]{2,1,0,1,2},   
            new byte[]{0,0,1,0,0},   
            new byte[]{2,2,1,2,2},   
            new byte[]{1,2,2,2,1},   
            new byte[]{1,0,0,0,1}   
        };   

        /// <summary>   
        /// Find symbol   
        /// </summary>   
        /// <param name="name">Name</param>   
        /// <returns>Find symbol</returns>   
        public static Symbol FindSymbol(string name)   
        {   
            // Linear search in list order; the first symbol with an equal name wins, so a later
            // duplicate name is never returned.
            foreach (Symbol item in symbols)   
            {   
                if (item.Name == name)   
                {   
                    return item;   
                }   
            }   
 
            // Null when no name matches, including a null name; Line stores the result without
            // checking it.
            return null;   
        }   
    }   
}
