using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Soul-cost skills: swift strike (Z) costs 15, heal (A) costs 30, crush (Shift+X) costs 15. Souls
/// are stored under "SoulCount" in DataStorage.
/// </summary>
public class Skills : MonoBehaviour {

	//Public declared variables
	public bool ActivatedSwiftStrike = false;
	public GameObject TheObject;
	public Rigidbody2D TheRB;
	public GameObject DamageCollider;

	//Private variables
	private float SwiftStrikeTimer;
	private float SwiftStrikeDuration = 0.1f;
	private float SwiftStrikeCoolDown = 2f;
	private float SSCDTimer;
	private bool CanUseSwiftStrike = true;
	private int DashRequire = 15;

	//Effect
	private bool disableDamageCol = false;
	private float DamageColTimer;
	private float DamageColDuration = 0.3f;
	public GameObject PlayerGhostEffect;

	//Pethead
	private bool usingPetHead = false; //Determine if the player has activated the skill
	private int petHeadAmount = 30;
	[SerializeField] private GameObject DashCd; //Gameobject of the dash CD
	private GameObject theDashCd; //Instantiate gameobject of the dash CD
	private bool isDashCd = false;
	[SerializeField] private GameObject HealCd; //Gameobject of the healing CD
	private GameObject theHealCd; //Instantiate gameobject of the healing CD
	[SerializeField] private GameObject CrushCd; //Gameobject of the Crush CD
	private GameObject theCrushCd; //Instantiate gameobject of the crush CD

	//UsingSkill for checking if the player is currently using skill
	public bool usingSkill = false;
	private float PetHeadDuration = 2f;
	private float PetHeadTimer;

	//Skill explosion
	private float CrushTimer;
	private float CrushDuration = 1.75f;
	private int crushAmount = 15;
	public GameObject CrushCollider;
	private bool startCrush = false;
	public GameObject ScoreObject;
	private int NumberOfDrops = 9;

	/// <summary>
	/// Static, so the list and count outlive the instance and are shared with Player_Counter;
	/// entries must be removed by whoever added them.
	/// </summary>
	public static List <GameObject> listOfCd = new List<GameObject>(); //A list for storing cooldowns
	public static int amountOfCd = 0; //The amount of skills in use, use to update the cooldown icon

	public AudioClip[] skillSound;
	
	// Update is called once per frame
	protected void Update () {

		if (!GameManager.Paused) //If game is not paused
        {
			// Before the skill inputs, so an aimed-down strike keeps its downward push for its first frame.
			SwiftStrikeChecker (); //Check if player activated swift strike

			// Healing locks out new skill input, but cooldowns and the running effects still tick.
			if (!usingPetHead) //If player is not healing
            {
				SkillControls (); //Check the skill inputs
			}

			CheckCdPos (); //Check the cd postions

			if (!CanUseSwiftStrike) //If swift strike is on cooldown
			{
				SSCDTimer += Time.deltaTime;

				if (SSCDTimer >= SwiftStrikeCoolDown) //Cooldown is over
				{

					SSCDTimer = 0; //Reset the timer
					CanUseSwiftStrike = true; //Player can use swift strike again
					isDashCd = false; //Remove dash ICON
					amountOfCd--; 
					listOfCd.Remove(theDashCd);
					Destroy(theDashCd);
				}
			}

			// PetHead reads its own key, so healing is not gated by the usingPetHead check above.
			PetHead (); //Constant checking the pethead status - for cooldowns
			Crushing (); //Constant checking the crushing status - for cooldowns
		}
	}

	//Checks for the cooldown icon's position
	private void CheckCdPos()
    {
		
		for(int x = 0; x < listOfCd.Count; x++) //Loops for each objets in the list
        {
			// Icons are spaced 1.3 apart by list order; e.g. the third icon (x=2) sits at player x
			// - 0.3 + 2.6.
			float space = 1.3f * x;

			// A destroyed icon compares equal to null, so it is skipped here.
			if(listOfCd[x] != null)
            {
				listOfCd[x].transform.position = new Vector3(transform.position.x - 0.3f + space,
															    transform.position.y + 2.5f,
															    transform.position.z);
            }
        }

	}

	//Activate the skills if the player inputs them
	private void SkillControls ()
	{
		//If not using skills
		if (!usingSkill)
		{
			// Crush is checked first, so Shift+X wins over a Z pressed in the same frame.
			if (Input.GetKey (KeyCode.LeftShift) && Input.GetKeyDown (KeyCode.X))
			{
				Crush (CrushCollider.GetComponent<Crush_Skill>().CurrentEnemy, CrushCollider.GetComponent<Crush_Skill>().GotEnemy);
			}
			else if (Input.GetKey (KeyCode.DownArrow) && Input.GetKeyDown (KeyCode.Z)) //Swiftstrike down
			{
				SwiftStrike (TheObject.GetComponent<PlayerMovement> ().GetFacingDirection (), true);
			}
			else if (Input.GetKeyDown (KeyCode.Z)) //Swift strike normally
			{
				SwiftStrike (TheObject.GetComponent<PlayerMovement> ().GetFacingDirection (), false);
			}
		}
	}

	//This function determines if the skill is activated
	private void SwiftStrike (bool FacingRight, bool AimedDown)
	{
		//Conditions
		if (DataStorage.Instance.GetInt ("SoulCount", 0) >= DashRequire && CanUseSwiftStrike)
		{
			Sound_Bank.PlayMusic(skillSound[2], 1);

			usingSkill = true;

			//Deduct the soul need
			DataStorage.Instance.SetInt("SoulCount", (DataStorage.Instance.GetInt("SoulCount", 0) - DashRequire));

			//Get the needed datas for the cooldown icon
			if (!isDashCd)
			{
				isDashCd = true;
				theDashCd = Instantiate(DashCd, transform.position, Quaternion.identity);
				theDashCd.transform.localScale = new Vector3(4f, 4f); //Resizing the icon
				amountOfCd++; //Increment the index of the icon used. In case if user swap between skills, there will be no overlaid skill icons
				listOfCd.Add(theDashCd); //Add this icon into this list
            }

			ActivatedSwiftStrike = true; //Used for the player, to activate the skill
			CanUseSwiftStrike = false; //To ensure player cant spam swift strike

			float StrikeForce = 100; //The force push of the swift strike
			float DownForce = 50; //The downward aiming force

			TheObject.GetComponent<PlayerMovement> ().enabled = false; //Deactivate player movement

			if (FacingRight) //If player is facing right, enable him to push to the right
			{
				// With a facing check, x is 100 or -100; an aimed-down strike then sets y to -50
				// and keeps that x.
				TheObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (StrikeForce, TheObject.GetComponent<Rigidbody2D> ().velocity.y);
			}
			else //If player is facing left, enable him to push to the left
			{
				TheObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-StrikeForce, TheObject.GetComponent<Rigidbody2D> ().velocity.y);
			}

			if (AimedDown) //If the player aimed down, push the player down
			{
				TheObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (TheObject.GetComponent<Rigidbody2D> ().velocity.x, -DownForce);
			}
		}
	}

	//For swift strike, player is unable to be hit
	private void SwiftStrikeChecker ()
	{
		// The damage collider stays off for 0.3 s after the last strike frame, longer than the 0.1
		// s strike itself.
		if (disableDamageCol)
		{
			DamageColTimer += Time.deltaTime;
			DamageCollider.GetComponent<BoxCollider2D> ().enabled = false;

			if (DamageColTimer >= DamageColDuration)
			{
				disableDamageCol = false;
			}
		}
		else
		{
			DamageCollider.GetComponent<BoxCollider2D> ().enabled = true;
		}

		if (ActivatedSwiftStrike)
		{
			// No gravity and no vertical speed each strike frame keep the dash level, unless aimed
			// down, which only sets the first frame.
			TheRB.gravityScale = 0;
			TheRB.velocity = new Vector2 (TheRB.velocity.x, 0);
			disableDamageCol = true;

			// One ghost trail object is made per frame, so the trail gets denser at high frame
			// rates.
			Instantiate (PlayerGhostEffect, transform.position, transform.rotation); //Leaves the ghost trail

			SwiftStrikeTimer += Time.deltaTime;

			if (SwiftStrikeTimer >= SwiftStrikeDuration)
			{
				SwiftStrikeTimer = 0;

				TheObject.GetComponent<PlayerMovement> ().enabled = true;
				TheRB.velocity = new Vector2 (0, TheRB.velocity.y);
				ActivatedSwiftStrike = false;
				usingSkill = false;
			}
		}
	}

	//This function determines if the skill is activated
	private void PetHead ()
	{
		//Conditions
		if (Input.GetKeyDown(KeyCode.A) && GetComponent<Rigidbody2D> ().velocity.y == 0 //Key should be pressed, player no vertical movements
			&& usingPetHead == false && usingSkill == false //He should not be using any skills at all times and he should not already have the effect activated
			&& DataStorage.Instance.GetInt ("SoulCount", 0) >= petHeadAmount) //No duplication of the skill and he should have the required amount
		{
			usingSkill = true;
			theHealCd = Instantiate(HealCd, transform.position, Quaternion.identity);
			theHealCd.transform.localScale = new Vector3(4f, 4f); //Resizing the icon
			amountOfCd++; //Increment the index of the icon used. In case if user swap between skills, there will be no overlaid skill icons
			listOfCd.Add(theHealCd); //Add this icon into this list

			DataStorage.Instance.SetInt("SoulCount", (DataStorage.Instance.GetInt("SoulCount", 0) - petHeadAmount)); //Deduct the soul need

			usingPetHead = true; //Read more about what does this mean above
			GetComponent<PlayerMovement> ().enabled = false; //Dont allow player to move
			// Life goes up at the start of the 2 s heal, not at its end.
			Player.IncreaseLife(); //Increase player life
			Player_Anim.Anim.Play("PetHead"); //Play animation
		}

		if (usingPetHead) //Start the heal timer
		{
			PetHeadTimer += Time.deltaTime;

			if(PetHeadTimer >= PetHeadDuration) //Once its finished, reset everything
			{
				Player_Anim.Anim.Play("Idle");

				usingPetHead = false;
				GetComponent<PlayerMovement> ().enabled = true;

				usingSkill = false;
				PetHeadTimer = 0;

				amountOfCd--;
				listOfCd.Remove(theHealCd);
				Destroy(theHealCd);
			}
		}
	}

	//Function for the crushing move
	public void Crush (Collider2D TheCollider, bool HasEnemy)
	{
		// Souls are spent even if no enemy is grabbed; the miss branch just plays a sound.
		if (DataStorage.Instance.GetInt ("SoulCount", 0) >= crushAmount)
		{
			DataStorage.Instance.SetInt("SoulCount", (DataStorage.Instance.GetInt("SoulCount", 0) - crushAmount));

			if (HasEnemy)
			{
				Sound_Bank.PlayMusic(skillSound[0], 1);

				//Loops to spawn score objects
				for (int x = 0; x < NumberOfDrops; x++)
				{
					GameObject Temp = Instantiate(ScoreObject, transform.position, transform.rotation);
					// Each of the 9 drops gets a random integer impulse, x from -18 to 17 and y
					// from -20 to 19, as Random.Range with ints leaves out the upper bound.
					Temp.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-18, 18), Random.Range(-20, 20)),ForceMode2D.Impulse);
				}

				usingSkill = true;

				theCrushCd = Instantiate(CrushCd, transform.position, Quaternion.identity);
				theCrushCd.transform.localScale = new Vector3(4f, 4f); //Resizing the icon
				amountOfCd++; //Increment the index of the icon used. In case if user swap between skills, there will be no overlaid skill icons
				listOfCd.Add(theCrushCd); //Add this icon into this list

				startCrush = true;
				GetComponent<PlayerMovement>().enabled = false;
				GetComponent<Player_Anim>().enabled = false;
				Player_Anim.Anim.Play("GrabConnect");
				// The grabbed enemy's object is destroyed and the Crush_Skill reference cleared,
				// so a later crush can't reuse it.
				Destroy(TheCollider.gameObject);
						
				CrushCollider.GetComponent<Crush_Skill>().CurrentEnemy = null; //Setting it to null
				CrushCollider.GetComponent<Crush_Skill>().GotEnemy = false;
            }
			else
            {
				Sound_Bank.PlayMusic(skillSound[1], 1);
				Player_Anim.Anim.Play("GrabNoConnect");

			}
		}
	}

	//Player crush duration timer
	public void Crushing ()
	{
		// Movement and animation control come back after 1.75 s, together with removal of the
		// crush icon.
		if (startCrush)
		{
			CrushTimer += Time.deltaTime;

			if (CrushTimer >= CrushDuration)
			{
				usingSkill = false;
				GetComponent<PlayerMovement>().enabled = true;
				GetComponent<Player_Anim>().enabled = true;
				startCrush = false;
				CrushTimer = 0;

				amountOfCd--;
				listOfCd.Remove(theCrushCd);
				Destroy(theCrushCd);
			}
		}
	}
}
