/*
 * Builds dunk challenges of arrow keys. GenerateCombo draws four random letter strings whose
 * length grows with the difficulty level. GetChain maps each letter to an arrow KeyCode and
 * shuffles each step's keys, giving four steps, each an ordered list of keys to press.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeDictionary {
	
	public static string[] difficultyLevel_1 = {"ur ud rl dr", "ud rl dr rr", "lr ur ru du", "rd ll dl ru", "ul ud rl dr"};
	public static string[] difficultyLevel_2 = {"udr","uuu","rud","dud"};
	public static string[] difficultyLevel_3 = {"udr","uuu","rlud","ddur"};
	public static string[] difficultyLevel_4 = {"rdlu","udud","rrld","lrrd"};
	
	
	/// <summary>
	/// Returns one key list per string from GenerateCombo, so four steps, each with as many keys as
	/// that level's string length.
	/// </summary>
	public static List<List<KeyCode>> GetChain(int diffLevel){
		
		string[] combo = GenerateCombo(diffLevel);
		
		List<List<KeyCode>> answ = new List<List<KeyCode>>();
		
		// One generator for all the steps: a time-seeded Random made for each step could give
		// steps built in the same tick the same shuffle.
		System.Random rng = new System.Random();
		for(int i = 0; i < combo.Length; i++){
			
			
			string keyStr = combo[i];
			List<KeyCode> keyCodeList = new List<KeyCode>();
			
			for(int j = 0; j < keyStr.Length ; j++){
				
				keyCodeList.Add(GetDefinition(keyStr[j].ToString()));
				
			}
			
			// This is a Fisher–Yates shuffle that changes each step's key order.
			for(int j = 1; j < keyCodeList.Count; j++) {
				int k = rng.Next(j+1);
				KeyCode val = keyCodeList[j];
				keyCodeList[j] = keyCodeList[k];
				keyCodeList[k] = val;
			}
			
			answ.Add(keyCodeList);
		}
		
		return answ;
	}
	
	/// <summary>
	/// Letters other than u, d, r and l fall through and give KeyCode 0 (None).
	/// </summary>
	static KeyCode GetDefinition(string letter){
		KeyCode answ = 0;
		switch(letter){
			case "u":
				answ = KeyCode.UpArrow;
				break;
			case "d":
				answ = KeyCode.DownArrow;
				break;
			case "r":
				answ = KeyCode.RightArrow;
				break;
			case "l":
				answ = KeyCode.LeftArrow;
				break;
		}
		return answ;
	}
	
	/// <summary>
	/// Returns four strings drawn, repeats allowed, from every string of the level's length over u,
	/// d, r and l. A level of 1 or less gives single letters, and any level above 4 still gives
	/// four-letter strings.
	/// </summary>
	public static string[] GenerateCombo(int diffLevel){
		
		string[] cc = {"u","d","r","l"};
		
		
		List<string> combo_1_List = new List<string>();
		for(int i = 0; i < cc.Length; i++){
			combo_1_List.Add(cc[i]);
		}
		
		List<string> combo_2_List =  null;
		// Each level appends every letter to every entry of the previous list, so the list grows
		// fourfold: 4, 16, 64, then 256 strings.
		if(diffLevel > 1){
			combo_2_List = new List<string>();
			for(int i = 0; i < cc.Length; i++){
				for(int j = 0; j < combo_1_List.Count; j++){
					combo_2_List.Add(combo_1_List[j]+cc[i]);
				}
			}	
		}
		
		List<string> combo_3_List = null;
		if(diffLevel > 2){
			combo_3_List = new List<string>();
			for(int i = 0; i < cc.Length; i++){
				for(int j = 0; j < combo_2_List.Count; j++){
					combo_3_List.Add(combo_2_List[j]+cc[i]);
				}
			}
			
		}
		
		List<string> combo_4_List = null;
		if(diffLevel > 3){
			combo_4_List = new List<string>();
			for(int i = 0; i < cc.Length; i++){
					for(int j = 0; j < combo_3_List.Count; j++){
						combo_4_List.Add(combo_3_List[j]+cc[i]);
					}
			}
		}
		
		
		//DEFINING WORKING LIST
		List<string> workingList = null;
		
		// The last non-null list wins, so the longest list built is the one drawn from; for level
		// 2 that is the 16 two-letter strings, such as "ud".
		if(combo_1_List != null){
			workingList = combo_1_List;
		}
		
		if(combo_2_List != null){
			workingList = combo_2_List;
		}
		
		if(combo_3_List != null){
			workingList = combo_3_List;
		}
		
		if(combo_4_List != null){
			workingList = combo_4_List;
		}
		//END DEFINING WORKING LIST
		
		
		string[] workingString = new string[4];
		for(int i = 0; i < workingString.Length; i++){
			// The integer Range excludes the max, so Count lets every string in workingList be
			// picked.
			int rnd = Random.Range(0,workingList.Count);
			workingString[i] = workingList[rnd];
		}
		
		
		return workingString;
	}
}
