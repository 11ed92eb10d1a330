/*
 * Builds one or two walls of blocks and power-ups from difficulty chains and pushes them forward
 * with a robot. GO sets the grant flags and calls SetWall. For each wall, SetWall takes a chain,
 * may rewrite it to hold a jump or life power-up, spawns prefabs on anchors under a moving root,
 * places the robot and packs it all into a WallOBJPack. Wall 0 moves at once, while wall 1 waits
 * in objPack2 until MoveWallTwo. MoveWall tweens the root to its end anchor, and PostMove then
 * pops the enemy hole and drops the blocks under physics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockProcessor : MonoBehaviour {
	public Transform[] block_01_AnchorsLeft;
	public Transform[] block_01_AnchorsRight;
	public Transform block_01_AnchorLeft;
	public Transform block_01_EndAnchorLeft;
	public Transform block_01_AnchorRight;
	public Transform block_01_EndAnchorRight;
	
	public Transform[] block_02_AnchorsLeft;
	public Transform[] block_02_AnchorsRight;
	public Transform block_02_EndAnchorLeft;
	public Transform block_02_EndAnchorRight;
	public Transform block_02_AnchorLeft;
	public Transform block_02_AnchorRight;

	/// <summary>
	/// Index of the wall picked for the life power-up, or -1 until picked; it and jumpGrantedWall
	/// persist across SetWall calls on this instance.
	/// </summary>
	int lifeGrantedWall = -1;
	int jumpGrantedWall = -1;
	
	public GameObject block_1x;
	public GameObject block_3x;
	public GameObject powerUp_jump;
	public GameObject powerUp_life;
	
	public GameObject robot_01_left;
	public GameObject robot_01_right;
	public SkinnedMeshRenderer robot_01_left_rend;
	public SkinnedMeshRenderer robot_01_right_rend;

	public GameObject robot_02_left;
	public GameObject robot_02_right;
	public SkinnedMeshRenderer robot_02_left_rend;
	public SkinnedMeshRenderer robot_02_right_rend;

	public Transform[] robot_01_left_anchors;
	public Transform[] robot_02_left_anchors;
	public Transform[] robot_01_right_anchors;
	public Transform[] robot_02_right_anchors;

	public AnimationClip robotPush;
	public AnimationClip robotHide;

	public EnemyHole robotHole;

	WallOBJPack objPack2;

	/// <summary>
	/// Blocks of the second wall: moved to anchorB's depth for two-wall builds, destroyed for
	/// single-wall builds.
	/// </summary>
	public GameObject[] blockWall2;

	bool grantLife;
	bool grantJump;
	bool fullJumps;

	/// <summary>
	/// Once the spot search sets this, it stays true for this instance, so later passes skip the
	/// search and the life and jump grants.
	/// </summary>
	bool jumpGranted = false;

	/// <summary>
	/// Switches SetWall to the debug chain source; only GODEBUG sets it.
	/// </summary>
	bool debug = false;
	//------------------------------ AWAKE
	void Awake() {}
	//-------------------- GENERATE WALL
	public void GO(int levelDifficulty, bool grantLifeGo, bool grantJumpGo, bool fullJumpsGo) {		
		
		grantLife = grantLifeGo;
		grantJump = grantJumpGo;
		fullJumps = fullJumpsGo;

		// Single-wall build: only wall 0 is built and sent, so the second wall's blocks are
		// removed.
		SetWall(1, levelDifficulty);

		foreach(GameObject block in blockWall2) {
			Destroy(block);
		}
	}
	//-------------------- GENERATE WALL
	public void GO(int levelDifficulty, Transform anchorB, bool grantLifeGo, bool grantJumpGo, bool fullJumpsGo) {

		grantLife = grantLifeGo;
		grantJump = grantJumpGo;
		fullJumps = fullJumpsGo;

		// Only z is taken from anchorB, so each block keeps its x and y and lines up at that
		// depth.
		foreach(GameObject block in blockWall2) {
			Vector3 realPosition = new Vector3(block.transform.position.x, block.transform.position.y, anchorB.position.z);
			block.transform.position = realPosition;
		}

		SetWall(2, levelDifficulty);
	}
	//------------------------- SET WALL NUMBER
	void SetWall(int wallNum, int levelDifficulty) {
		// Each chain entry holds one wall's cell codes and index i picks the wall, so the chain
		// needs at least wallNum entries.
		List<int[]> chain = debug ? BlockDictionary.GetNextChainDebug(levelDifficulty) : BlockDictionary.GetChain(levelDifficulty);
		
		for(int i = 0; i < wallNum; i++) {
			
			int[] currentChain = chain[i];

			//********************************** THAT GUY ***********************
			if(wallNum > 1 && !fullJumps && !jumpGranted) {
				
				bool spotFound = true;
				// Runs only with two walls, no full jumps and no earlier grant; the check reads
				// the last wall's chain, chain[wallNum - 1], on every pass of i.
				int[] predecessorChain = chain[wallNum - 1];
				
				// From index 4, every 0 must start a 0,3,0 run. For cells 1,0,3,0,1 the run is
				// skipped and the spot is found; for 1,0,1 the 0 is not followed by 3, so the
				// search fails. With no zeros from index 4 the spot is found as well.
				for( int x = 4;  x < predecessorChain.Length; x++ ) {

					if(predecessorChain[x] == 0) {

						// A 0 too close to the end to start a full run fails the search.
						if (x + 2 < predecessorChain.Length) {
						
							if(predecessorChain[x + 1] == 3 && predecessorChain[x + 2] == 0) {
							
								// Jumps over the 3 and the closing 0; the loop's x++ then moves
								// past the run.
								x = x + 2;

							} else {
							
								spotFound = false;
								break;
							}

						} else {
							spotFound = false;
							break;
						}

					}
				}
				if(spotFound) {
					
					// The power-up lands on the wall being built when the spot is found, which is
					// wall 0, since the search first runs at i == 0.
					jumpGranted = true;
					
					// Flattens each 3 and both its neighbours to 1 before the overlay is laid on.
					for(int x = 0; x < currentChain.Length; x++) {
						if(currentChain[x] == 3) {							
							currentChain[x] = currentChain[x - 1] = currentChain[x + 1] = 1;
						}
					}
					
					// Overlay: tags 0, 1 and 3 copy through and 9 becomes 4, which spawns
					// powerUp_jump below; any other tag leaves the cell as is.
					int[] tags = BlockDictionary.GetPowerUpChain();
					for(int x = 0; x < currentChain.Length; x++) {

						if(tags[x] == 0) {
							currentChain[x] = 0;
						}
						if(tags[x] == 1) {
							currentChain[x] = 1;
						}
						if(tags[x] == 3) {
							currentChain[x] = 3;
						}
						if(tags[x] == 9) {
							currentChain[x] = 4;
						}
					}
				}
			}

			//********************************** /THAT GUY ***********************
			if(grantLife && !jumpGranted) {
				
				if(lifeGrantedWall == -1) {
					// Random.Range with ints excludes the max, so wallNum lets any wall be picked.
					lifeGrantedWall = Random.Range( 0, wallNum );
				}
				
				// Same flatten and overlay as the jump case, but tag 9 becomes 5, which spawns
				// powerUp_life.
				if(lifeGrantedWall == i)  {
					for( int x = 0; x < currentChain.Length; x++ ) {
						if(currentChain[x] == 3) {
							currentChain[x] = currentChain[x - 1] = currentChain[x + 1] = 1;
						}
					}
					
					int[] tags = BlockDictionary.GetPowerUpChain();
					for( int x = 0; x < currentChain.Length; x++ ) {
						if(tags[x] == 0) {
							currentChain[x] = 0;
						}
						if(tags[x] == 1) {
							currentChain[x] = 1;
						}
						if(tags[x] == 3) {
							currentChain[x] = 3;
						}
						if(tags[x] == 9) {
							currentChain[x] = 5;
						}
					}
				}
			}
			
			if(grantJump && !jumpGranted) {
				
				if(jumpGrantedWall == -1) {
					
					if(lifeGrantedWall != -1) {
						// If a life wall is already set, the jump goes to the other wall: life on
						// 0 puts the jump on 1, otherwise the jump goes on 0.
						jumpGrantedWall = lifeGrantedWall == 0 ? 1 : 0;
					} else {
						jumpGrantedWall = Random.Range( 0, wallNum );
					}					
				}
				
				if(jumpGrantedWall == i) {
					for( int x = 0; x < currentChain.Length; x++ ) {
						if(currentChain[x] == 3) {
							currentChain[x] = currentChain[x - 1] = currentChain[x + 1] = 1;
						}
					}
					
					int[] tags = BlockDictionary.GetPowerUpChain();
					for( int x = 0; x < currentChain.Length; x++ ) {
						if(tags[x] == 0) {
							currentChain[x] = 0;
						}
						if(tags[x] == 1) {
							currentChain[x] = 1;
						}
						if(tags[x] == 3) {
							currentChain[x] = 3;
						}
						if(tags[x] == 9) {
							currentChain[x] = 4;
						}
					}
				}
			}
			
			
			// The last four cell codes decide where the robot stands, so the chain must have at
			// least four cells.
			int[] lastValues = new int[4];
			for( int x = 0; x < 4; x++ ) {
				lastValues[x] = currentChain[x + (currentChain.Length - 4)];
			}
		
			GameObject final_robot = null;
			SkinnedMeshRenderer final_robot_rend = null;
		
			Transform[] block_anchors = null;
			Transform[] robot_anchors = null;
			Transform init_anchor = null;
			Transform end_anchor = null;
		
			// side is 0, 1 or 2, and side % 2 sends 0 and 2 to the left anchors and 1 to the
			// right, so left comes up two times in three.
			int side = Random.Range(0, 3);
			
			switch (side % 2) {
			case 0:
				// Wall 0 uses the block_01 and robot_01 set of anchors and robots, and wall 1 uses
				// the 02 set.
				if (i == 0) {
						
					block_anchors = block_01_AnchorsLeft;
					init_anchor = block_01_AnchorLeft;
					end_anchor = block_01_EndAnchorLeft;
					final_robot = robot_01_left;
					robot_anchors = robot_01_left_anchors;
					final_robot_rend = robot_01_left_rend;

				} else {
						
					block_anchors = block_02_AnchorsLeft;
					init_anchor = block_02_AnchorLeft;
					end_anchor = block_02_EndAnchorLeft;
					final_robot = robot_02_left;
					robot_anchors = robot_02_left_anchors;
					final_robot_rend = robot_02_left_rend;

				}
						
				break;
				
			case 1:

				// Reversed so the robot search below scans the last four cells from the other end
				// when the right side is used.
				System.Array.Reverse(lastValues);
					
				if (i == 0) {
					
					block_anchors = block_01_AnchorsRight;
					init_anchor = block_01_AnchorRight;
					end_anchor = block_01_EndAnchorRight;
					final_robot = robot_01_right;
					robot_anchors = robot_01_right_anchors;
					final_robot_rend = robot_01_right_rend;

				} else {
					
					block_anchors = block_02_AnchorsRight;
					init_anchor = block_02_AnchorRight;
					end_anchor = block_02_EndAnchorRight;
					final_robot = robot_02_right;
					robot_anchors = robot_02_right_anchors;
					final_robot_rend = robot_02_right_rend;
				}
						
				break;
			}
			List<GameObject> instantiated_comb = new List<GameObject>();
			int value = -1;
			
			GameObject holder = null;
			// One cell per block anchor: codes 0 and 2 leave a gap, and 1, 3, 4 and 5 map to the
			// four prefabs.
			for(int j = 0; j < block_anchors.Length; j++) {
				
				value = currentChain[j];
				
				if(value > 0 && value != 2) {
					
					holder = null;

					if(value == 1) {
						holder = block_1x;				
					}	
					if(value == 3) {
						holder = block_3x;				
					}	
					if(value == 4) {
						holder = powerUp_jump;				
					}	
					if(value == 5) {
						holder = powerUp_life;				
					}

					Vector3 realPosition = block_anchors[j].position;			
					GameObject instantiate = Instantiate(holder, realPosition, Quaternion.identity) as GameObject;			
					// Parenting to init_anchor makes the block ride along when MoveWall tweens
					// that anchor.
					instantiate.transform.parent = init_anchor;
					
					instantiated_comb.Add( instantiate );
				}
			}
		
			// The robot moves to the anchor of the first non-empty cell among the last four.
			// Example: the tail 0,0,1,1 on the left puts it at robot anchor 2; on the right the
			// reversed 1,1,0,0 gives anchor 0. If no cell is positive, the robot keeps its
			// position.
			for(int j = 0; j < lastValues.Length; j++) {
				if(lastValues[j] > 0) {
					final_robot.transform.position = robot_anchors[j].position;
					break;
				}
			}
			
			// Stops any earlier clip and shows the robot before MoveWall starts its push.
			final_robot.animation.Stop();
			final_robot_rend.enabled = true;
			
			WallOBJPack objPack = new WallOBJPack(i, final_robot, end_anchor, init_anchor, instantiated_comb);
			
			// Wall 1 is held until MoveWallTwo; any other index is sent right away.
			if(i == 1) {
				objPack2 = objPack;
			} else {
				MoveWall(objPack);		
			}
		}
	}
	//---------------Helper para pasar Hash
	public void MoveWallTwo() {
		// objPack2 is only set by a two-wall SetWall, so this call must follow such a build.
		MoveWall(objPack2);
	}
	//------------- MOVE WALL WITH iTWEEN
	void MoveWall(WallOBJPack objPack) {
		
		GameObject final_robot = objPack.final_robot;
		Transform end_anchor = objPack.end_anchor;
		Transform init_anchor = objPack.init_anchor;
		
		// DontRequireReceiver keeps SendMessage from raising an error when nothing on this object
		// handles the sound.
		SendMessage("PlayAudioOneShotGlobal", AudioLabels.ENEMY_PUSH, SendMessageOptions.DontRequireReceiver);
		
		// The push loops at 1.5x speed until PostMove crossfades to the hide clip.
		final_robot.animation[robotPush.name].wrapMode = WrapMode.Loop;
		final_robot.animation[robotPush.name].speed = 1.5f;
		final_robot.animation.Play(robotPush.name);
		
		Hashtable iTweenParams = new Hashtable();
		
		// iTween moves init_anchor, and with it the parented blocks, linearly to end_anchor at
		// speed 7, then calls PostMove on this object with the pack.
		iTweenParams.Add("position", end_anchor);
		iTweenParams.Add("speed", 7.0f);
		iTweenParams.Add("easetype", iTween.EaseType.linear);
		iTweenParams.Add("onCompleteTarget", gameObject);
		iTweenParams.Add("onCompleteParams", objPack);
		iTweenParams.Add("oncomplete", "PostMove");
		
		iTween.MoveTo(init_anchor.gameObject, iTweenParams);
	}
	//------------------- AFTER MOVING : DAPAR EGG
	public void PostMove(WallOBJPack objPack) {
		
		GameObject final_robot = objPack.final_robot;
		List<GameObject> inst_comb = objPack.inst_comb;
		
		// The hole takes the robot's x and z but keeps its own height.
		Vector3 dapperPos = final_robot.transform.position;
		dapperPos.y = robotHole.transform.position.y;
		
		robotHole.transform.position = dapperPos;
		
		// The hole pops after 0.55s and stays 0.1s after growing; only the going-away sound plays.
		robotHole.PopUp(0.1f, 0.55f, false, true);
		
		final_robot.animation[robotHide.name].wrapMode = WrapMode.ClampForever;
		final_robot.animation.CrossFade(robotHide.name, 0.2f);
		
		// Each spawned object gets its collider enabled, and gravity if it has a Rigidbody, so the
		// wall falls. A Collider is required; the Rigidbody and IgnoreCollissionsOnCommand are
		// optional.
		foreach(GameObject obj in inst_comb) {
				
			Collider coll = (Collider)obj.GetComponent(typeof(Collider));
			coll.enabled = true;
			Rigidbody rb = (Rigidbody)obj.GetComponent(typeof(Rigidbody));

			if(rb != null) {		
				rb.useGravity = true;
			}
				
			IgnoreCollissionsOnCommand ignoreScript = (IgnoreCollissionsOnCommand)obj.GetComponent(typeof(IgnoreCollissionsOnCommand));
			
			if (ignoreScript != null) {
				ignoreScript.Ignore();
			}				
		}		
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	public void GODEBUG(int levelDifficulty, Transform anchorB) {
		
		foreach(GameObject block in blockWall2) {
			Vector3 realPosition = new Vector3(block.transform.position.x, block.transform.position.y, anchorB.position.z);
			block.transform.position = realPosition;
		}
		
		// debug stays true for this instance, so later SetWall calls also use the debug chain.
		debug = true;

		SetWall(2, levelDifficulty);
	}
}
