/*
 * Holds which of the five rocks in the first bonus game pay out. reset sets every rock to paying
 * and then marks as many distinct random rocks empty as the FSM's CurrentStep. getWin returns 0
 * for an empty rock and otherwise a random multiplier from that step's row of winMatrixPrize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RocksController: MonoBehaviour
{
    public PlayMakerFSM fsm;
    private int[] rock = new int[]{ 1, 1, 1, 1, 1};

        /// <summary>
        /// Rows are indexed by CurrentStep from 0, and repeated values weight the draw. For
        /// example, row 0 yields 1 with chance 3/9.
        /// </summary>
        private int[][] winMatrixPrize = new int[][]{
           new int[]{5,4,3,3,2,2,1,1,1},
           new int[]{10,9,8,8,7,7,6,6,5,5,5},
           new int[]{5,5,5,10,10,10,15,15,20,25}, 
     new int[]{25,25,25,25,30,30,30,35,35,40,40,45,50}
                   
        };


    // Use this for initialization
    void Start () {
    
    }

    public int getWin(int cIndex) {
        System.Random rand = new System.Random();
        int win = 0;

        if (rock[cIndex] == 0) {
            return 0;
        }
        
        int step = fsm.FsmVariables.GetFsmInt("CurrentStep").Value;
        win = winMatrixPrize[step][rand.Next(winMatrixPrize[step].Length)];

        return win;
    }

    public void reset(){
        int crystal = fsm.FsmVariables.GetFsmInt("CurrentStep").Value;

        List<int> positions = new List<int>();        

        System.Random rand = new System.Random();

        for (int i=0; i<rock.Length; i++) {
             rock[i] = 1;
        }
        int countMask = crystal;
        String binaryRock = String.Empty;

        while (countMask > 0) {
            int rPos = rand.Next(rock.Length);
            // Rerolls until an unused index comes up, so each pass empties a different rock.
            while (positions.Contains(rPos)) {
                rPos = rand.Next(rock.Length);
            }

            positions.Add(rPos);
            rock[rPos] = 0;
            countMask --;
        }

        for (int i=0; i<rock.Length; i++) {
            
            binaryRock += string.Empty + rock[i] + " ";
         }

        Debug.Log("WinMatrix[" + binaryRock + "]");
    }
	
	// Update is called once per frame
	void Update () {
	}
}
