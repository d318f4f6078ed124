/*
 * Keeps the enemy collider currently inside this trigger for other code to read; with several
 * inside, the last reported wins, and any one leaving clears both fields until the next stay
 * callback sets them again.
 */
using UnityEngine;

public class Crush_Skill : MonoBehaviour
{
	public bool GotEnemy;
	public Collider2D CurrentEnemy;

	void OnTriggerEnter2D(Collider2D Col)
	{
	    if(Col.gameObject.CompareTag("Enemy"))
	    {
	    	GotEnemy= true;
		    CurrentEnemy = Col;
	    }
	}
	void OnTriggerStay2D(Collider2D Col)
	{
    if (Col.CompareTag("Enemy"))
		{
			GotEnemy = true;
			CurrentEnemy = Col;
		}
	}
	void OnTriggerExit2D(Collider2D Col)
	{
	    if(Col.gameObject.CompareTag("Enemy"))
	    {
	    	GotEnemy = false;
		    CurrentEnemy = null;
	    }
	}

}
