using UnityEngine;

// The stage opening's animation, held by the scene.
public class OpeningAni : MonoBehaviour {
}
