/*
 * Drives the player character: it reads joystick values and countdowns each frame, moves and turns
 * the player, runs attack, jump and eat actions, feeds health, energy and food into UI bars,
 * awards XP and levels, and checks the current mission's win condition. Awake loads saved stats
 * through the GameManager on the same object, restores them after a death, picks the mission text
 * and spawn point, and may scatter trash. Update runs only in the start state and calls
 * AnimUpdate, CatEvents, RotatePlayer and MovePlayer in that order. The actions share three
 * countdowns (jumpf, eatf, attackf), and a new action starts only while all three are zero.
 * PlayerTriggerCollider supplies the tag and object currently touched.
 */
using UnityEngine;
using UnityEngine.UI; 

	public class PlayerController : MonoBehaviour {
	public GameObject player;
		public float runSpeed;
		public float turnSpeed;
		public float attackSpeed;
		public float jumpSpeed;
		public Transform trJump;
		public Transform  trForward;
		public Transform trCenter;

		public int healthMax;
		public int healthCurrent;
		public int energyMax;
		public int energyCurrent;
		public int foodMax;
		public int foodCurrent;

		/// <summary>
		/// Mission progress counters; Update compares them with each level's target, for example 10
		/// hydrants on level 7.
		/// </summary>
		public int counter_Mogil;
		public int counter_EmoKill;
		public int counter_PoliceButt;
		public int counter_PeopleButt;
		public int counter_HippieKill;
		public int counter_PeopleKill;
		public int counter_CrashHydrant;
		public int counter_CrashGraves;
		public int counter_CabbageEat;

		public Bar barHealth;
		public Bar barEnergy;
		public Bar barFood;

		/// <summary>
		/// Bars suffixed E show the saved stats on the evolve screen; BuyXP raises them and WINWIN
		/// copies the in-game bars into them.
		/// </summary>
		public Bar barHealthE;
		public Bar barEnergyE;
		public Bar barFoodE;

		public Text counterXP;
		public Text counterLEVEL;

		public Text winXP;
		public Text evolveXP;
	 
		/// <summary>
		/// Holds the saved level as read in Awake, before it is floored at 1 or lowered after a
		/// death.
		/// </summary>
		public int PPL;

		/// <summary>
		/// Each pair is a duration (the timer field) and a countdown (the f field) started from it;
		/// AnimUpdate lowers the countdowns by frame time and stops them at zero.
		/// </summary>
		public float jumptimer;
		public float jumpf;
		public bool inair;

		public float eattimer;
		public float eatf;

        public float attacktimer;
        public float attackf;

        /// <summary>
        /// Set false when the attack clip starts and true again when attackf runs out, so one
        /// attack plays the clip once and idle waits for it.
        /// </summary>
        private bool canAttackFlag = true;

		public PlayerTriggerCollider PTC;

		public GameObject btnFood;


		public int counterDog;
		public int counterRat;
		public int counterRatEat;
		public int counterCat;
		public int counterBird;

		GameManager gm;

		public Animation anim;
		/// <summary>
		/// Animation choice read by AnimUpdate: 0 is idle, 1, 2 and 5 are run, and 3 and 4 are the
		/// attack clip.
		/// </summary>
		public int animstate;

		public Text TEXTMISS;

		public Transform L1TR;
		public Transform L2TR;

		/// <summary>
		/// Looks the sound object up by name on each call and plays its AudioSource.
		/// </summary>
		public void SoundPlay(string s)
		{
			GameObject.Find (s).GetComponent<AudioSource> ().Play ();
		}



		/// <summary>
		/// Seconds since food last dropped; Update lowers food by 1 each time this passes 6.
		/// </summary>
		float t;
		/// <summary>
		/// Spends XP on permanent stats: health costs 50, energy 20 and food 100, and each raises
		/// its evolve bar by 5 and saves the new value. Nothing happens if XP is short or the bar
		/// is already at its max. With 120 XP, buying food leaves 20.
		/// </summary>
		public void BuyXP(string s)
		{
			if (s == "health")
			{
				if (gm.playerInfo.XP>=50)
				if (barHealthE.pcur!=barHealthE.pmax)
				{
					gm.playerInfo.XP-=50;
					barHealthE.SetCurrent(barHealthE.pcur+5);
						gm.playerInfo.PHEALTH=barHealthE.pcur;
				}
			}
			else if (s=="energy")
			{
					if (gm.playerInfo.XP >= 20)
						if (barEnergyE.pcur != barEnergyE.pmax)
						{
                            gm.playerInfo.XP -= 20;
							barEnergyE.SetCurrent(barEnergyE.pcur+5);
								gm.playerInfo.PENERGY = barEnergyE.pcur;
						}
			}
			else if (s=="food")
			{
                if (gm.playerInfo.XP >= 100)
                    if (barFoodE.pcur != barFoodE.pmax)
					{
                        gm.playerInfo.XP -= 100;
						barFoodE.SetCurrent(barFoodE.pcur+5);
								gm.playerInfo.PFOOD = barFoodE.pcur;
					}
			}
			// Refreshed even when nothing was bought, so the label always shows the remaining XP.
			evolveXP.text="XP "+gm.playerInfo.XP.ToString ();
		}

		public GameObject TRASH;
		public GameObject TRASHEMPTY;
		public bool btrash;


		/// <summary>
		/// Order matters here: the bars get their max before values are put into them, and the
		/// saved stats are loaded before any are read.
		/// </summary>
		void Awake () {
			
			gm = GetComponent <GameManager>();
			anim = GameObject.Find ("DogPlayer").GetComponent<Animation> ();
			animstate = 0;


				jumptimer = 0.8f;
				eattimer = 1f;
                attacktimer = 0.5f;

				barHealth.SetMax (healthMax);
				barEnergy.SetMax (energyMax);
				barFood.SetMax (foodMax);

            gm.LoadPlayerData();

				healthCurrent=gm.playerInfo.PHEALTH;
				energyCurrent=gm.playerInfo.PENERGY;
				foodCurrent=gm.playerInfo.PFOOD;
				// XP lasts only for the session; it is zeroed here and again after the death check
				// below.
				gm.playerInfo.XP=0; 

				PPL=gm.playerInfo.PLEVEL;
			
				if (gm.playerInfo.PLEVEL<=1) gm.playerInfo.PLEVEL=1;
				// A saved health of 0 or less means the last run ended in death. The stats then
				// restart at 25 each and the level drops by one, never below 1, so level 3 becomes
				// 2 and level 1 stays 1.
				if (healthCurrent<=0)
				{
					gm.playerInfo.PHEALTH=25;
					gm.playerInfo.PENERGY=25;
					gm.playerInfo.PFOOD=25;
				healthCurrent=gm.playerInfo.PHEALTH;
				energyCurrent=gm.playerInfo.PENERGY;
				foodCurrent=gm.playerInfo.PFOOD;

					gm.playerInfo.PLEVEL-=1;
				if (gm.playerInfo.PLEVEL<=1) gm.playerInfo.PLEVEL=1;
				}

				barHealth.SetCurrent(healthCurrent);
				barEnergy.SetCurrent(energyCurrent);
				barFood.SetCurrent(foodCurrent);
				gm.playerInfo.XP=0; 

			Debug.Log ("L"+gm.playerInfo.PLEVEL+" XP"+gm.playerInfo.XP+"  H"+gm.playerInfo.PHEALTH+" E"+gm.playerInfo.PENERGY+" F"+gm.playerInfo.PFOOD);


			// Mission text depends on LevelCurrent, and level 10 also hides the mission button.
			// The chosen text is copied into TEXTMISS below. Levels outside 1 to 10 keep whatever
			// text the object already had.
			if (gm.playerInfo.LevelCurrent==1)
			{
				textmission.GetComponent<Text> ().text = "FIND AND EAT 5 BONES";	
			}
			else
				if (gm.playerInfo.LevelCurrent==2)
				{
				textmission.GetComponent<Text> ().text = "BITE 1 PEOPLE";
			} else
				if (gm.playerInfo.LevelCurrent==3)
				{
					textmission.GetComponent<Text> ().text = "BITE 4 PEOPLE";
				} else
					if (gm.playerInfo.LevelCurrent==4)
					{
						textmission.GetComponent<Text> ().text = "FIND AND BITE 3 POLICEMAN";
					} else
						if (gm.playerInfo.LevelCurrent==5)
						{
							textmission.GetComponent<Text> ().text = "FIND AND KILL HIPPIE";
						} else
							if (gm.playerInfo.LevelCurrent==6)
							{
								textmission.GetComponent<Text> ().text = "KILL 10 PEOPLE";
							} else
								if (gm.playerInfo.LevelCurrent==7)
								{
									textmission.GetComponent<Text> ().text = "CRASH 10 HYDRANTS";
								} else
									if (gm.playerInfo.LevelCurrent==8)
									{
										textmission.GetComponent<Text> ().text = "FIND AND KILL EMO";
									} else
										if (gm.playerInfo.LevelCurrent==9)
										{
											textmission.GetComponent<Text> ().text = "CRASH 10 GRAVES";
										} else
											if (gm.playerInfo.LevelCurrent==10)
											{
											textmission.GetComponent<Text>().text="YOU MUST SURVIVE!";
											GameObject.Find ("btnMis").SetActive(false);
											}
			TEXTMISS.text=textmission.GetComponent<Text> ().text;
			Debug.Log (gm.playerInfo.LevelCurrent);
			// Odd levels start at L1TR, even levels at L2TR.
			if (gm.playerInfo.LevelCurrent%2==1)
			{
				player.transform.position=L1TR.transform.position;
				player.transform.rotation=L1TR.transform.rotation;
			} else
			{
				player.transform.position=L2TR.transform.position;
				player.transform.rotation=L2TR.transform.rotation;
			}
			// The tutorial overlay is kept only for level 1.
			if (gm.playerInfo.LevelCurrent!=1)
			{
			Destroy (GameObject.Find ("TUTOR1"));
			}
			GameObject[] items_list;
			items_list = GameObject.FindGameObjectsWithTag ("TR");
			// When btrash is set, each TR-tagged object is removed. If Random.Range(1,5) returns 2
			// or 3, two of its four possible values, a TRASH copy appears one unit above where the
			// object stood.
			if (btrash)
			{
				foreach (GameObject item in items_list)
				{
					Vector3 v=item.transform.position+new Vector3(0,1,0);
					Destroy(item);
					int rand=Random.Range(1,5);
					if (rand==2)
					{
					Instantiate (TRASH,v,new Quaternion());
					} else
						if (rand==3)
						{
							Instantiate (TRASH,v,new Quaternion());
						}
				}
			}
		}
		/// <summary>
		/// Level 1 starts paused once Awake has set up the scene.
		/// </summary>
		void Start () {
			if (gm.playerInfo.LevelCurrent==1)
			{
				gm.ChangeState("Pause");
			}

		} 

		public int GetXP()
		{
			return gm.playerInfo.XP;
		}
		public void SetXP(int x)
		{
            gm.playerInfo.XP = x;
		}	
		public int GetPLEVEL()
		{
			return gm.playerInfo.PLEVEL;
		}
		public void SetPLEVEL(int x)
		{
			gm.playerInfo.PLEVEL=x;
		}
		/// <summary>
		/// Derives the level from XP by integer division: 57 XP gives level 5.
		/// </summary>
		public void UpdateXP()
		{
			SetPLEVEL (GetXP () / 10);
		}

		/// <summary>
		/// Chooses idle (0) or turn (5) only when no action is running and the stick is near zero
		/// vertically; small horizontal input counts as idle. The rotation itself is applied on
		/// every call, by JoyPos.x times twice turnSpeed degrees.
		/// </summary>
		public void RotatePlayer()
		{
			if (jumpf==0 && eatf==0 && attackf==0)
			if (Mathf.Abs(gm.JoyPos.y)<0.1f)
			{
				if (Mathf.Abs(gm.JoyPos.x)<0.6f)
				{
					animstate=0; 
				} else
					animstate=5;
			}
			player.transform.Rotate (new Vector3(0, gm.JoyPos.x* turnSpeed*2, 0));
		}

		/// <summary>
		/// Pushing forward runs at runSpeed times the stick value, and pulling back moves backward
		/// at half that rate. Movement follows this object's forward direction and is scaled by
		/// frame time.
		/// </summary>
		public void MovePlayer()
		{
			if (jumpf==0 && eatf==0 && attackf==0)
			{
				if (gm.JoyPos.y>0.2f) animstate=1;
				if (gm.JoyPos.y>0)
					player.transform.Translate(transform.forward* runSpeed*Time.deltaTime*gm.JoyPos.y);
				else
				if (gm.JoyPos.y<0) 
				{
					animstate=5;
					player.transform.Translate(transform.forward* runSpeed*Time.deltaTime*gm.JoyPos.y/2);
				}
			}
		}

		/// <summary>
		/// Starts an attack only when no action is running. It may cost a point of energy, starts
		/// the attack countdown, applies an effect to whatever PTC reports touching, then lunges
		/// forward.
		/// </summary>
		public void PlayerAttack()
		{
			if (jumpf==0 && eatf==0 && attackf==0)
			{
                SoundPlay ("soundGoat2");
				// Random.Range with ints excludes the upper bound, so this is 1 chance in 5;
				// energy is then held at 0 or more.
				if (Random.Range(1,6)==2)
				energyCurrent--;
      
				if (energyCurrent<0)
				energyCurrent=0;
                   attackf = attacktimer;
                    Debug.Log(PTC.coltag + attackf.ToString());
                // attackf was just set to attacktimer (0.5 from Awake), so each of these checks
                // passes whenever attacktimer exceeds 0.2.
                if (attackf>0.2)
				{
					// Dog, rat and bird bots each lose 5 health per hit through BotController.
					if (PTC.coltag=="dog")
					{
						if (PTC.colobj != null)
						PTC.colobj.GetComponent<BotController>().healthCurrent-=5;
						SoundPlay ("soundPunch1");
					}
				}

				if (attackf>0.2)
				{
					if (PTC.coltag=="rat")
					{
						if (PTC.colobj != null)
						PTC.colobj.GetComponent<BotController>().healthCurrent-=5;
						SoundPlay ("soundPunch1");
					}
				}
				if (attackf>0.2)
				{
					if (PTC.coltag=="bird")
					{
						if (PTC.colobj != null)
						PTC.colobj.GetComponent<BotController>().healthCurrent-=5;
						SoundPlay ("soundPunch1");
					}
				}

				if (attackf>0.2)
				{
					if (PTC.coltag=="ai_man")
					{
					if (PTC.colobj!= null)
								if (PTC.colobj.GetComponent<ManAI>().healthCurrent>0)
					{
						Debug.Log(PTC.colobj.GetComponent<ManAI>().healthCurrent);
						Debug.Log ("fight with man!");
					{
						if (PTC.colobj.GetComponent<ManAI>().typeName!="dog" && PTC.colobj.GetComponent<ManAI>().typeName!="police" && PTC.colobj.GetComponent<ManAI>().butterNum==0)
						{
						counter_PeopleButt++;
							PTC.colobj.GetComponent<ManAI>().butterNum++;
						}
						gm.playerInfo.XP+=50;
						PTC.colobj.GetComponent<ManAI>().headButted++;
						// Police give a second 50 XP, so a hit on a policeman is worth 100; the
						// first hit counts for both police and people, and the policeman goes to
						// state 2. Dog-type men also go to state 2 for 100 XP; everyone else goes
						// to state 1 and loses 5 health.
						if (PTC.colobj.GetComponent<ManAI>().typeName=="police")
						{
								GameObject.Find("soundOuch").GetComponent<AudioSource>().Play();

						if (PTC.colobj.GetComponent<ManAI>().butterNum==0)
						{
						PTC.colobj.GetComponent<ManAI>().butterNum++;
						counter_PoliceButt++;
						counter_PeopleButt++;
						}
							PTC.colobj.GetComponent<ManAI>().SetState(2);
						gm.playerInfo.XP+=50;
						} else
							if (PTC.colobj.GetComponent<ManAI>().typeName=="dog")
							{
							PTC.colobj.GetComponent<ManAI>().SetState(2);
							gm.playerInfo.XP+=50;
							}else
							{
								PTC.colobj.GetComponent<ManAI>().SetState(1);
								PTC.colobj.GetComponent<ManAI>().healthCurrent-=5;
                    }
						}
					}
						SoundPlay ("soundKick");
					}
				}

				// Both crash tags pass the hit to MissionCounter.GoatButt on the touched object.
				if (attackf>0.2)
				{
					if (PTC.coltag=="crash_t2")
					{
						if (PTC.colobj != null)
						PTC.colobj.GetComponent<MissionCounter>().GoatButt();
						SoundPlay ("soundPunch1");
					}
				}

				if (attackf>0.2)
				{
					if (PTC.coltag=="crash_t1")
					{
						if (PTC.colobj != null)
						PTC.colobj.GetComponent<MissionCounter>().GoatButt();
						SoundPlay ("soundPunch1");
					}
				}

				if (attackf>0.2)
					if (PTC.colobj != null)
					{
						SoundPlay ("soundPunch1");
				}

                    animstate = 4;
			// Lunge speed is attackSpeed times 4.5, so an attackSpeed of 2 gives 9 units per
			// second.
			player.GetComponent<Rigidbody>().velocity =  player.transform.forward *attackSpeed* 4.5f;
			}
		}

		/// <summary>
		/// Only starts the eat countdown; CatEvents consumes the food while eatf is above 0.2. The
		/// food button must be visible, which CatEvents ensures while food is touched.
		/// </summary>
		public void PlayerFood()
		{
			if (btnFood.activeSelf)
			if (jumpf==0 && eatf==0 && attackf==0)
			{
				animstate=3;
                eatf = eattimer;
			}
		}

		public void PlayerJump()
		{
			if (jumpf==0 && eatf==0 && attackf==0)
			{
				animstate=2;
                SoundPlay ("soundJump");
				// The countdown runs half a second longer than jumptimer: 1.3 s with the 0.8 set
				// in Awake.
				jumpf=jumptimer+0.5f;
			}
		}

		/// <summary>
		/// Runs every frame and shows the food button while a food or foodr object is touched.
		/// During an eat action it restores 5 health, 5 energy and 10 food, each clamped to its
		/// max, then removes the item.
		/// </summary>
		public void CatEvents()
		{ 
			if (PTC.coltag=="food" && PTC.colobj != null)
			{
				btnFood.SetActive(true);
				if (eatf>0.2f)
				{
					healthCurrent=Mathf.Clamp(healthCurrent+5,0,healthMax);
					energyCurrent=Mathf.Clamp(energyCurrent+5,0,energyMax);
					foodCurrent=Mathf.Clamp(foodCurrent+10,0,foodMax);
					Destroy (PTC.colobj);
					btnFood.SetActive(false);
					       // Destroy takes effect at the end of the frame, so the name can still
					       // be read here. A MedKit only plays a sound; other food raises
					       // counter_CabbageEat, which level 1 needs 5 of.
					       if(PTC.colobj.name=="MedKit")
							{
                        SoundPlay ("soundHealth");
							}else
							{
					            counter_CabbageEat++;
        						SoundPlay ("soundEat");
							}
				}
			} else

			if (PTC.coltag=="foodr" && PTC.colobj != null)
			{
				// This counter rises on every frame spent touching a foodr object, not only when
				// eating.
				counterRatEat++;
				btnFood.SetActive(true);
				if (eatf>0.2f)
				{
					healthCurrent=Mathf.Clamp(healthCurrent+5,0,healthMax);
					energyCurrent=Mathf.Clamp(energyCurrent+5,0,energyMax);
					foodCurrent=Mathf.Clamp(foodCurrent+10,0,foodMax);
					Destroy (PTC.colobj);
					btnFood.SetActive(false);
				}
			} else
			{
				btnFood.SetActive(false);
			}
		}

		/// <summary>
		/// Advances the three action countdowns, applies the jump impulse once per jump, and picks
		/// the animation clip from animstate.
		/// </summary>
		public void AnimUpdate()
		{
			jumpf-=Time.deltaTime;
			if (jumpf<0)
			{
					inair=false;
				jumpf=0;
			}

			// inair limits the jump velocity to the first frame of the countdown and is cleared
			// once jumpf runs out. The velocity points from the player toward trJump and is scaled
			// by jumpSpeed times 1.2.
			if (!inair && jumpf>0)
			{
					inair=true;
					player.GetComponent<Rigidbody>().velocity=(trJump.position - player.transform.position)*jumpSpeed*1.2f;
			}

			eatf-=Time.deltaTime;
			if (eatf<0)
			{
				eatf=0;
			}

			attackf-=Time.deltaTime;

            // A running attack forces animstate 4 each frame, overriding whatever earlier steps
            // chose.
            if (attackf < 0)
            {
                attackf = 0;
                canAttackFlag = true;
            }
            else
            animstate=4;

                    // Idle also waits for canAttackFlag, so it cannot replace the attack before
                    // the countdown ends. The attack branch starts the clip once, and only if it
                    // is not already playing.
                    if (animstate==0 && canAttackFlag)
                        anim.CrossFade("Idle");
				else
				if(animstate==1)
                        anim.CrossFade("Run");
               else
				if (animstate==2)
                        anim.CrossFade("Run");
				else
				if (animstate==3)
                        anim.Play("Atack");
				else
				if (animstate == 4 && canAttackFlag && !anim.IsPlaying("Atack") && attackf>0)
                    {
                        anim.Play("Atack");
                        canAttackFlag = false;
                    }
				else
				if (animstate==5)
                        anim.CrossFade("Run");
}

		/// <summary>
		/// Ends a level in a win: copies the in-game bar values into the evolve bars and saved
		/// stats, shows the XP, hides the game menu and hands over to GameManager.Win.
		/// </summary>
		public void WINWIN()
		{
			barHealthE.SetCurrent (barHealth.pcur);
			barEnergyE.SetCurrent (barEnergy.pcur);
			barFoodE.SetCurrent (barFood.pcur);
		gm.playerInfo.PHEALTH=barHealth.pcur;
		gm.playerInfo.PENERGY=barEnergy.pcur;
		gm.playerInfo.PFOOD=barFood.pcur;
        gm.playerInfo.XP = GetXP();
		SoundPlay ("soundWin");
			GameObject.Find ("GameMenu").SetActive (false);
			winXP.text="XP "+GetXP().ToString();
			evolveXP.text="XP "+GetXP().ToString();
		gm.playerInfo.XP=GetXP();
			gm.Win();
		}

		public GameObject textmission;
		float trft;
		int lvl;
		/// <summary>
		/// Everything here runs only in the start state. Each frame it pulses the forward marker,
		/// plays idle sounds, checks XP level-ups and hunger, refreshes bars and labels, handles
		/// actions and input, and checks for death and mission success.
		/// </summary>
		void Update () {
			if(gm.gameState == GameManager.GameState.start)
			{

		// The marker is thin for one frame each time trft passes 0.98 s and full length otherwise,
		// which makes it pulse.
		trft+=Time.deltaTime;
		if (trft>0.98f)
		{
		trft=0;
		trForward.transform.localScale=new Vector3(0.4f,1,0.02f);
		} else
					{
		trForward.transform.localScale=new Vector3(0.4f,1,0.35f);
		}


				// On every 200th frame, if Random.Range(1,15) returns 2 or 5 (two of its 14
				// values), the idle sound plays while the Idle clip is running.
				if (Time.frameCount%200==1) 
			{
			int rand=Random.Range(1,15);
			if (rand==2)
				{
					if (anim.IsPlaying("Idle"))
					SoundPlay ("soundGoat");
				} else
					if (rand==5)
					{
						if (anim.IsPlaying("Idle"))
						SoundPlay ("soundGoat");
					}
			}

				// lvl counts the XP thresholds passed this session (300, 600, 1000, 1500, 2000),
				// and each one adds a level. The else-if chain allows one step per frame, so going
				// from 0 to 700 XP takes two frames.
				if (lvl==0 && gm.playerInfo.XP>300)
				{
					lvl=lvl+1;
					gm.playerInfo.PLEVEL=gm.playerInfo.PLEVEL+1;
				SoundPlay ("soundCoin");
				} else
					if (lvl==1 && gm.playerInfo.XP>600)
					{
						lvl=lvl+1;
						gm.playerInfo.PLEVEL=gm.playerInfo.PLEVEL+1;
				SoundPlay ("soundCoin");
					} else
						if (lvl==2 && gm.playerInfo.XP>1000)
					{
						lvl=lvl+1;
						gm.playerInfo.PLEVEL=gm.playerInfo.PLEVEL+1;
				SoundPlay ("soundCoin");
					} else
							if (lvl==3 && gm.playerInfo.XP>1500)
						{
							lvl=lvl+1;
							gm.playerInfo.PLEVEL=gm.playerInfo.PLEVEL+1;
				SoundPlay ("soundCoin");
						} else
								if (lvl==4 && gm.playerInfo.XP>2000)
							{
								lvl=lvl+1;
								gm.playerInfo.PLEVEL=gm.playerInfo.PLEVEL+1;
				SoundPlay ("soundCoin");
							}

			// Food falls by 1 about every 6 seconds; once it reaches 0 it stays there and health
			// falls by 1 instead.
			t+=Time.deltaTime;
				if (t>6)
				{
					t=0;
					foodCurrent--;
					if (foodCurrent<=0)
					{
						healthCurrent-=1;
						foodCurrent=0; 
					}
				} 

				barHealth.SetCurrent(healthCurrent);
				barEnergy.SetCurrent(energyCurrent);
				barFood.SetCurrent(foodCurrent);

				counterXP.text=gm.playerInfo.XP.ToString();
				counterLEVEL.text=gm.playerInfo.PLEVEL.ToString();

				if (gm.JoyPos.x==0 && gm.JoyPos.y==0)
				GameObject.Find ("SingleJoyBack").GetComponent<GUITexture>().color = new Color (1,1,1,0f);
				else
				GameObject.Find ("SingleJoyBack").GetComponent<GUITexture>().color = new Color (1,1,1,0.1f);

				AnimUpdate();
				CatEvents();

				if (gm.JoyPos.x<0)
				{
						RotatePlayer ();
				} else
						if (gm.JoyPos.x>0)
				{
						RotatePlayer ();
				}


					if (gm.JoyPos.y>0.1f || gm.JoyPos.y<0.2f )
					{
						MovePlayer ();
					}
				
				// With the stick centered and no eat or jump running, the state returns to idle; a
				// running attack overrides this in the next AnimUpdate.
				if (gm.JoyPos.y==0 && gm.JoyPos.x==0 && eatf==0 && jumpf==0)
					animstate = 0;

				    // Speed follows energy: 34 energy gives 34/17 + 5 = 7.
				    runSpeed=energyCurrent/17f+5;

				// One chance in 300 per frame to regain a point of energy.
				if (Random.Range(0,300)==123) energyCurrent++;


				// On death, both the saved stats and the current values are set to 25 before
				// GameManager.Lose takes over.
				if (healthCurrent<=0)
				{
					gm.playerInfo.PHEALTH=25;
					gm.playerInfo.PENERGY=25;
					gm.playerInfo.PFOOD=25;
					healthCurrent=25;
					foodCurrent=25;
					energyCurrent=25;

					gm.Lose();
				}

			// Each level has one counter and target, and reaching the target calls WINWIN. Level 9
			// reads counter_Mogil, and level 10 needs 150 people killed.
			if (gm.playerInfo.LevelCurrent==1)
			{
				if (counter_CabbageEat>=5)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==2)
			{
				if (counter_PeopleButt>=1)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==3)
			{
				if (counter_PeopleButt>=4)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==4)
			{
				if (counter_PoliceButt>=3)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==5)
			{
				if (counter_HippieKill>=1)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==6)
			{
				if (counter_PeopleKill>=10)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==7)
			{
				if (counter_CrashHydrant>=10)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==8)
			{
				if (counter_EmoKill>=1)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==9)
			{
				if (counter_Mogil>=10)
				{
					WINWIN();
				}
			} else
			if (gm.playerInfo.LevelCurrent==10)
			{
				if (counter_PeopleKill>=150)
				{
					WINWIN();
				}
			}

			}

		}


	}
