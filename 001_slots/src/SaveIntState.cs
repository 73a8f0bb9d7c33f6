/*
 * Writes the values of vars to a file under Application.persistentDataPath as one colon-separated
 * line, such as 3:0:150, replacing any earlier content. ReadIntState parses the same format.
 * Failures are logged rather than thrown, so the state still finishes.
 */
using System;
using HutongGames.PlayMaker;
using System.IO;
using UnityEngine;

	[ActionCategory("Gambling"),Tooltip("Save state to file")]
	public class SaveIntState : FsmStateAction
	{
		[CheckForComponent(typeof(int))]
		[RequiredField]
		public FsmInt[] vars;
		[CheckForComponent(typeof(String))]
		[RequiredField]
		public FsmString containerName;

		void Save() {
			try {
                string path = Application.persistentDataPath+"/" + containerName.Value;
                StreamWriter writerStream = File.CreateText(path);
                string res = string.Empty;                
                for (int i=0; i<vars.Length; i++) {
                    res += vars[i].Value.ToString();
                    // No separator follows the last value, so n values give n-1 colons.
                    if (i < vars.Length - 1 ) {
                        res += ":";
                    }
                }

                writerStream.WriteLine(res);
                writerStream.Close();
			 } catch (Exception e) {
               Debug.Log("Save File Error " + e.Message);
			}			
		}

		public override void OnEnter()
		{
			Save();					
			Finish();
		}

	}
