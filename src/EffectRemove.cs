using UnityEngine;

public class EffectRemove : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {	    
      // One-shot effects destroy themselves 1.5 s after starting.
      Destroy(gameObject, 1.5f);
    }
}
