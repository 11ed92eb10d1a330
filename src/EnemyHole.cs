/*
 * Shows an enemy hole that grows in, waits, then shrinks out, with particles and optional sounds.
 * PopUp stores the wait and the sound flags and calls Pop either now or after a delay. Pop's scale
 * tween calls PopDown with the stored wait when it completes. PopDown's coroutine starts the
 * shrink tween, which ends in EndPopDown hiding the renderers.
 */
using UnityEngine;
using System.Collections;

public class EnemyHole : MonoBehaviour {
	
	public MeshRenderer[] holeMeshRenderer;
	public ParticleEmitter holeParticle;
	
	float waitTime;
	
	bool inAudio;
	bool outAudio;
	
	public void PopUp(float _waitTime, float delay, bool _inAudio, bool _outAudio) {
		
		waitTime = _waitTime;
		
		inAudio = _inAudio;
		outAudio = _outAudio;
		
		// A delay of zero or less pops in the same frame.
		if(delay > 0) {
		
			StartCoroutine("WaitToPop", delay);
			
		} else {
		
			Pop();
		}
	}
	
	IEnumerator WaitToPop(float seconds) {
		
		yield return new WaitForSeconds(seconds);
		
		Pop();
	}
	
	void Pop() {
		
		float timeToPop = .3f;
		
		foreach(MeshRenderer renderer in holeMeshRenderer) {
			renderer.enabled = true;
		}
		
		// Starts from 0.2 scale; the tween grows it to 1 in 0.3s.
		transform.localScale = new Vector3(.2f, .2f, 0.2f);

		Hashtable properties = new Hashtable();
		properties.Add("scale", new Vector3(1.0f, 1.0f, 1.0f));
		properties.Add("time", timeToPop);
		properties.Add("easetype", "easeOutElastic");
		properties.Add("onCompleteTarget", gameObject);
		// waitTime is read here and handed to PopDown as its seconds when the grow tween
		// completes.
		properties.Add("onCompleteParams", waitTime);
		properties.Add("oncomplete", "PopDown");
		
		iTween.ScaleTo(gameObject, properties);
		
		holeParticle.emit = true;
		
		if(inAudio) {
			SendMessage("PlayAudioOneShotGlobal", AudioLabels.ENEMY_POP, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void PopDown(float seconds) {
		
		StartCoroutine("WaitToDown", seconds);
	}
	
	IEnumerator WaitToDown(float seconds) {
		
		// With BlockProcessor's 0.55 delay and 0.1 wait, the hole is gone about 1.25s after PopUp:
		// 0.55 + 0.3 + 0.1 + 0.3.
		yield return new WaitForSeconds(seconds);
		
		Hashtable properties = new Hashtable();
		properties.Add("scale", Vector3.zero);
		properties.Add("time", .3f);
		properties.Add("easetype", "easeInElastic");
		properties.Add("onCompleteTarget", gameObject);
		properties.Add("oncomplete", "EndPopDown");
		
		iTween.ScaleTo(gameObject, properties);
		
		holeParticle.emit = false;
		
		if(outAudio) {
			SendMessage("PlayAudioOneShotGlobal", AudioLabels.ENEMY_GO, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void EndPopDown() {
		
		foreach(MeshRenderer renderer in holeMeshRenderer) {
			renderer.enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
