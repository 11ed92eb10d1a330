/*
 * Carries one wall's index, robot, start and end anchors and spawned objects from SetWall to
 * MoveWall, and through iTween's completion parameter into PostMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class WallOBJPack {
	
	public GameObject final_robot;
	public Transform end_anchor;
	public Transform init_anchor;
	public int whichWall;

	public List<GameObject> inst_comb;
	
	public WallOBJPack(int _whichWall, GameObject _final_robot, Transform _end_anchor, Transform _init_anchor, List<GameObject> _inst_comb) {
		
		final_robot = _final_robot;
		end_anchor = _end_anchor;
		init_anchor = _init_anchor;
		whichWall = _whichWall;
		inst_comb = _inst_comb;
	}
}
