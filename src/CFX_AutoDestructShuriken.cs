using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Automatically destroys the GameObject when all particles are dead (for Shuriken). Used for OneShot particle systems.
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();

		while (ps != null)
		{
			// Polls twice a second, so removal can trail the last particle by up to 0.5 s.
			yield return new WaitForSeconds(0.5f);
			// Passing true also counts particles in child systems.
			if (!ps.IsAlive(true))
			{
				if (OnlyDeactivate)
					gameObject.SetActive(false);
				else
					GameObject.Destroy(gameObject);

				break;
			}
		}
	}
}
