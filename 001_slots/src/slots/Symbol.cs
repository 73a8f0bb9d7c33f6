using System;   
using UnityEngine;   
 
namespace slots   
{   
    /// <summary>   
    /// Game entity   
    /// </summary>   
    public class Symbol   
    {  
        private WinMatrixCollection winMatrixes;
        private string name = String.Empty; 
        private string animationName = string.Empty;    
        /// <summary>
        /// An empty wild name means only identical instances match.
        /// </summary>
        private string wild = String.Empty;   

        /// <summary>   
        /// Construct  new symbol   
        /// </summary>   
        /// <param name="name">Symbol name</param>   
        /// <param name="wild">Wild symbol name</param>   
        public Symbol(string name, string wild, string animationName, WinMatrixCollection winMatrixes)   
        {   
            // Values are stored as given. A null winMatrixes makes GetWinValue throw.
            this.name = name;   
            this.wild = wild;
            this.animationName = animationName;
            this.winMatrixes = winMatrixes;
        }


        public WinMatrixCollection WinMatrixes
        {
            get { return winMatrixes; }
        }

        /// <summary>
        /// Animation name
        /// </summary>   
        public string AnimationName
        {
            get { return animationName; }
        } 
        /// <summary>   
        /// Name identifies   
        /// </summary>   
        public string Name   
        {   
            get { return name; }   
        }   
 
        /// <summary>   
        /// Wild identifies   
        /// </summary>   
        public string Wild   
        {   
            get { return wild; }   
        }   
 
        /// <summary>   
        /// Get the symbol in the line win
        /// </summary>   
        /// <param name="line">Line</param>   
        /// <returns>Win</returns>   
        public int GetWinValue(Line line)   
        {   
            // Example for S4 on S4, S2, S4, S9, S4: the mask is T, T, T, F, T. Only 3a matches, so
            // the line pays 2.
            bool[] array = line.GetBoolArray(this);
            return winMatrixes.GetWinCost(array);
        }   
 
        public override string ToString()   
        {   
            return name;   
        }  
    } 
} 
