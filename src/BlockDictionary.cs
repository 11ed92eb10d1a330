using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the block walls: one int per block anchor, 0 empty, 1 a single block, 2,3,2 a triple
/// block (3 in the middle, never at an edge), 4 a jump power-up, 5 a life power-up. The last four
/// cells pick the pushing robot's anchor. Harder difficulties give fuller walls.
/// </summary>
public class BlockDictionary {
	
	public static string[] difficultyLevel_1 = {"10000010", "01001000", "00100100", "10010000", "00010001", "00232000"};
	public static string[] difficultyLevel_2 = {"10010010", "23200010", "01000232", "10100100", "00232001"};
	public static string[] difficultyLevel_3 = {"11002320", "23201001", "10110100", "01023201", "11000111"};
	public static string[] difficultyLevel_4 = {"23211001", "11023211", "10111011", "23202321", "11101101"};
	
	/// <summary>
	/// Power-up layouts: 9 is the power-up cell, 0, 1 and 3 force that cell, 7 leaves it.
	/// </summary>
	public static string[] powerUpLayouts = {"09077777", "70907777", "77090777", "77709077", "77770907", "77777090"};
	
	static int debugIndex = 0;
	
	/// <summary>
	/// Two walls picked at random from the difficulty's list; each call gives new arrays, since the
	/// caller rewrites them.
	/// </summary>
	public static List<int[]> GetChain(int difficulty){
		
		string[] walls = GetWalls(difficulty);
		
		List<int[]> answ = new List<int[]>();
		for(int i = 0; i < 2; i++){
			answ.Add(ToCells(walls[Random.Range(0, walls.Length)]));
		}
		return answ;
	}
	
	/// <summary>
	/// Walks through the difficulty's walls in order, two a call, so every layout can be looked at.
	/// </summary>
	public static List<int[]> GetNextChainDebug(int difficulty){
		
		string[] walls = GetWalls(difficulty);
		
		List<int[]> answ = new List<int[]>();
		for(int i = 0; i < 2; i++){
			answ.Add(ToCells(walls[debugIndex % walls.Length]));
			debugIndex++;
		}
		return answ;
	}
	
	public static int[] GetPowerUpChain(){
		return ToCells(powerUpLayouts[Random.Range(0, powerUpLayouts.Length)]);
	}
	
	static string[] GetWalls(int difficulty){
		
		string[] walls = difficultyLevel_1;
		
		if(difficulty == 2){
			walls = difficultyLevel_2;
		}
		if(difficulty == 3){
			walls = difficultyLevel_3;
		}
		if(difficulty >= 4){
			walls = difficultyLevel_4;
		}
		return walls;
	}
	
	static int[] ToCells(string wall){
		
		int[] cells = new int[wall.Length];
		for(int i = 0; i < wall.Length; i++){
			cells[i] = wall[i] - '0';
		}
		return cells;
	}
}
