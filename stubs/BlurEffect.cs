// Stand-in for Unity's BlurEffect image effect: a plain MonoBehaviour whose enabled flag is all there is.
using UnityEngine;

public class BlurEffect : MonoBehaviour {
}
