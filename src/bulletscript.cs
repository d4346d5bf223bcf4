/*
 * Bullet lifetime: a coroutine started in Start destroys the bullet after 0.5 seconds, and
 * touching a collider tagged En destroys it sooner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bulletscript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{ 
		StartCoroutine (BulletDestroy ());
	}

	// Update is called once per frame
	void Update()
	{
        
	}

	public IEnumerator BulletDestroy()
	{
			yield return new WaitForSeconds (0.5f);
        if (this.gameObject.activeSelf)
        {
            DestroyImmediate(gameObject);
        }
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "En") 
		{
			Destroy (this.gameObject);
		}
	}
}
