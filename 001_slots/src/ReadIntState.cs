/*
 * Restores FSM integers from a colon-separated line in a file under
 * Application.persistentDataPath, the format SaveIntState writes. If the file is missing, or
 * reading or parsing throws, vars take the matching defaults when any are set.
 */
using System;
using HutongGames.PlayMaker;
using System.IO;
using UnityEngine;

	[ActionCategory("Gambling"),Tooltip("Load State from file")]
	public class ReadIntState : FsmStateAction
	{
		
		[RequiredField]
		[CheckForComponent(typeof(int))]
		public FsmInt[] vars;

		[CheckForComponent(typeof(int))]
		public FsmInt[] defaults;

        [CheckForComponent(typeof(String))]
		[RequiredField]
		public FsmString containerName;

		public void Load() {
             Debug.Log("Loading ....");
			 try {
                string path = Application.persistentDataPath+"/" + containerName;
                if (File.Exists(path)) {
                     StreamReader readerStream = File.OpenText(path);
                     string strLine = readerStream.ReadLine();
                     readerStream.Close();
                      // Values map to vars by position. The first line must hold at least
                      // vars.Length numbers, or indexing throws and the defaults are applied.
                      string[] carr = strLine.Split(':');
     

                     for (int i=0; i<vars.Length; i++) {
                        vars[i].Value = int.Parse(carr[i]);
                    }
                } else if (defaults.Length>0) {
                    // defaults is read at the same indexes as vars, so it needs as many entries.
                    for (int i=0; i<vars.Length; i++) {
                        vars[i].Value = defaults[i].Value;
                    }
                }
			 } catch (Exception e) {
                    if (defaults.Length>0) {
                        for (int i=0; i<vars.Length; i++) {
                            vars[i].Value = defaults[i].Value;
                        }
                    }
                // Let the user know what went wrong.
                Debug.LogError(e.Message);
			}
		}

		public override void OnEnter()
		{            
			Load();					
			Finish();
		}

	}
