/*
 * Runs the first boss while the game is unpaused. Mode 0 descends toward the player's column to a
 * line three blocks above mid-screen, mode 1 strafes between the side edges firing three-shell
 * volleys, and mode 2 follows the player, dives at it and climbs back. Update works in screen
 * pixels, converting the world position through the main camera at depth 100 and back after each
 * move. When life runs out, bom is set and Bakuhatsu runs once, ending in removal, score and stage
 * clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Boss0Control : MonoBehaviour {

	public GameObject pause0;

	public GameObject sentouki;

	/// <summary>
	/// Static, so the hit flash flag is shared by every Boss0Control; while it is false, Update
	/// keeps the sprite white.
	/// </summary>
	static bool damage;

	Vector2 test;

	Vector3 StartPos;
	Vector3 CurrentPos;

	public bool bom;

	int l;

	/// <summary>
	/// Copied from GameManager when the component is created: j scales the descent, m the volley
	/// interval, level the kill score.
	/// </summary>
	int level = GameManager.level;
	int j = GameManager.fallspeed;
	int m = GameManager.danma;

	public int mode;

	GameObject boss0;

	public GameObject bomb1;
	public GameObject bomb2;
	public GameObject bomb3;
	public GameObject bomb4;

	public GameObject bombPrefab;
	public GameObject houdanPrefab;
	public GameObject houdan2Prefab;
	GameObject gameManager;
	/// <summary>
	/// The hit that finds life at 0 kills, so the default 20 takes 21 hits.
	/// </summary>
	public int life = 20;
	public int posi = 1;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");
		boss0 = GameObject.Find("boss0");
		Transform myTransform = this.transform;
		StartPos = myTransform.position;
		audioSource = gameObject.GetComponent<AudioSource>();


		Vector3 viewPos = Camera.main.WorldToScreenPoint(StartPos);
	}

	// Update is called once per frame
	void Update () {
		//ポーズ
		pause0= GameObject.Find("pause0");
		if (!pause0.GetComponent<PauseControl>().pause)
		{
			i++;
			l++;
		Transform myTransform = this.transform;
		CurrentPos = myTransform.position;
		Vector3 viewPos, TempPos;
			float Xpos1 = CurrentPos.x;
			float Ypos1 = CurrentPos.y;
			float Zpos1 = 100.0f;
			viewPos = Camera.main.WorldToScreenPoint(new Vector3(Xpos1, Ypos1, Zpos1));
			Xpos1 = viewPos.x;
			Ypos1 = viewPos.y;
			Zpos1 = 100.0f;
			if(mode==0&&!bom){
				// Holding i at 0 during the descent makes the first nine seconds of strafing start
				// at the line.
				i=0;
				if(viewPos.y>Screen.height/2+GameManager.block*3){
					sentouki = GameObject.Find("sentouki2");
					if(sentouki!=null){
					TempPos = sentouki.GetComponent<Transform>().position;
					TempPos = Camera.main.WorldToScreenPoint(TempPos);
					if(Xpos1 > TempPos.x){
						// Speeds are pixels per second at a 48 pixel block and scale with
						// GameManager.block; at block 96 this is 240 px/s.
						Xpos1 -= 120.0f * Time.deltaTime*GameManager.block/48;
					}else if(Xpos1 < TempPos.x){
						Xpos1 += 120.0f * Time.deltaTime*GameManager.block/48;
					}
					}
					Ypos1 -= j*120 * Time.deltaTime*GameManager.block/48;


					viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
					transform.position = viewPos;
				}else{
					mode=1;
					// Strafing starts on the line even if the last step passed it; mode 2 returns there.
					Ypos1 = Screen.height/2+GameManager.block*3;
				}
			}
			if(mode==1&&!bom){
				// The two checks run in turn, so on the frame the direction flips the return step
				// also runs and the boss holds still.
				if(posi==1){
                  Xpos1 -= 360.0f * Time.deltaTime*GameManager.block/48;
				  if(Xpos1 < GameManager.block*2){
					  posi=2;
				  }
				}
				if(posi==2){
					  Xpos1 += 360.0f * Time.deltaTime*GameManager.block/48;
					  if(Xpos1 > Screen.width -GameManager.block*2){
						    posi=1;
					  }
				  }

				viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
				transform.position = viewPos;

				// m/(deltaTime*120) frames is about m/120 seconds at any frame rate: m 240 at 60
				// fps gives 120 frames, 2 s. Since l also counts in the other modes, a volley can
				// fire on the first strafing frame.
				if(l>=m/(Time.deltaTime*120)){
					GameObject houdanobj1;
					houdanobj1 = Instantiate(houdan2Prefab);
					houdanobj1.GetComponent<Houdan2Control>().houkou=1;
					houdanobj1.transform.position = viewPos;
					GameObject houdanobj2;
					houdanobj2 = Instantiate(houdan2Prefab);
					houdanobj2.GetComponent<Houdan2Control>().houkou=2;
					houdanobj2.transform.position = viewPos;

					GameObject houdanobj3;
					houdanobj3 = Instantiate(houdan2Prefab);
					houdanobj3.GetComponent<Houdan2Control>().houkou=3;
					houdanobj3.transform.position = viewPos;
					audioSource.PlayOneShot(hougekiSE);
					l=0;
				}

			}
			if(mode==2&&!bom){
				// Dives at 1200 px/s (48 pixel block) once armed, but not while climbing.
				if(kakouchu&&!taiatari){
					Ypos1 -= 1200.0f * Time.deltaTime*GameManager.block/48;
					viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
					transform.position = viewPos;
				}
				sentouki = GameObject.Find("sentouki2");
				if(sentouki!=null){

				TempPos = sentouki.GetComponent<Transform>().position;
				TempPos = Camera.main.WorldToScreenPoint(TempPos);
				if(Xpos1 > TempPos.x){
					Xpos1 -= 120.0f * Time.deltaTime*GameManager.block/48;
				}else if(Xpos1 < TempPos.x){
					Xpos1 += 120.0f * Time.deltaTime*GameManager.block/48;
				}
				viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
				transform.position = viewPos;
				// Being within half a block of the player's x arms the dive for the next frame.
				if(Xpos1-GameManager.block/2 < TempPos.x && Xpos1+GameManager.block/2 > TempPos.x){
					kakouchu=true;
				}               
				// Reaching the player's height ends the dive and starts the climb; with no player
				// the boss climbs at once.
				if(Ypos1-GameManager.block*0 < TempPos.y){
					taiatari = true;
					kakouchu =false;
				}
			}else{
				taiatari = true;
			}
				if(taiatari){
					// Climbs at 360 px/s back to the strafing line, then clears taiatari so
					// another dive can be armed.
					if(Ypos1<Screen.height/2+GameManager.block*3){
						Ypos1 += 360.0f * Time.deltaTime*GameManager.block/48;
						viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
						transform.position = viewPos;
					}else{
						taiatari = false;
					}
				}
			}
		  // 9/deltaTime frames is about nine seconds. Mode 2 hands back only once the boss is
		  // within 3 pixels below the strafing line or above it.
		  if(i>9/Time.deltaTime){
			  if(mode==1){
				  mode = 2;
				  i=0;
			  }else if(mode==2&&Ypos1>=Screen.height/2+GameManager.block*3-3){
				  mode = 1;
				  i=0;
			  }
		  }
		  if(!damage){
			  this.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		  }
		if (bom == true) {
			if (isCalledOnce == true) {
			} else {
				isCalledOnce = true;
				StartCoroutine (Bakuhatsu ());
			}
		}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "tama"&&bom==false){
			if(life==0){
				bom = true;
				audioSource.PlayOneShot(gekihaSE);
				gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
			}else{
				life--;
			}
			damage = true;
			//点滅
			dm= gameObject.GetComponent<SpriteRenderer>();
			dm.color = new Color(1.0f, 0.6f, 0.6f, 0.8f);

			Destroy (other.gameObject);
			StartCoroutine(OnDamage());
		}
		if(other.gameObject.tag == "sentouki"&&bom==false){
			if(life==0){
				bom = true;
				audioSource.PlayOneShot(gekihaSE);
				gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
			}else{
				life--;
			}
			damage = true;
			//点滅
			dm= gameObject.GetComponent<SpriteRenderer>();
			dm.color = new Color(1.0f, 0.6f, 0.6f, 0.8f);
			StartCoroutine(OnDamage());
		}
		// Touching an object tagged waku or uewaku removes the boss outright, with no explosions,
		// score or stage clear.
		if(other.gameObject.tag == "waku"||other.gameObject.tag == "uewaku"){
			Destroy (gameObject);
		}
	}
	/// <summary>
	/// Fades the hit tint from (1,0.6,0.6,0.8) to (1,0.5,0.5,0.6) over 10 frames and back over 10
	/// more, then clears damage and restores white; dm is set by OnTriggerEnter2D before this
	/// starts.
	/// </summary>
	public IEnumerator OnDamage(){
		for(int i=0;i<10;++i){
			dm.color -= new Color(0f, 0.01f, 0.01f, 0.02f);
			yield return null;
		}
		for(int i=0;i<10;++i){
			dm.color += new Color(0f, 0.01f, 0.01f, 0.02f);
			yield return null;
		}
		damage = false;
		dm.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}

	/// <summary>
	/// Spawns four explosions 0.3 s apart, alternately 64 pixels below and above the boss's screen
	/// position at death.
	/// </summary>
	public IEnumerator Bakuhatsu(){
		Transform myTransform1 = this.transform;
		CurrentPos = myTransform1.position;
		Vector3 viewPos, TempPos;
		float Xpos1 = CurrentPos.x;
		float Ypos1 = CurrentPos.y;
		float Zpos1 = 100.0f;
		TempPos = Camera.main.WorldToScreenPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Zpos1 = 100.0f;

		GameObject bomb1 = Instantiate(bombPrefab);
		bomb1.name = "bomb1";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Ypos1 -= 64;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb1.transform.position = viewPos;

		yield return new WaitForSeconds(0.3f);

		GameObject bomb2 = Instantiate(bombPrefab);
		bomb2.name = "bomb2";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Ypos1 += 64;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb2.transform.position = viewPos;


		yield return new WaitForSeconds(0.3f);


		GameObject bomb3 = Instantiate(bombPrefab);
		bomb3.name = "bomb3";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Ypos1 -= 64;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb3.transform.position = viewPos;



		yield return new WaitForSeconds(0.3f);


		GameObject bomb4 = Instantiate(bombPrefab);
		bomb4.name = "bomb4";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Ypos1 += 64;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb4.transform.position = viewPos;
		// Polls every second frame until bomb4 is gone, however long a pause holds it.
		while(bomb4 != null){
		yield return null;
		yield return null;

		// Destroy takes effect at the end of the frame, so the score and stage flags below are
		// still set.
		if (bomb4 == null) {
				Destroy (gameObject);
				// Adds 1000 times the level read at creation, 3000 at level 3, and nothing if no
				// GameManager object exists.
				GameObject gameManager = GameObject.Find("GameManager");
				if (gameManager != null) {
					((GameManager)gameManager.GetComponent(typeof(GameManager))).AddScore(1000*(level));
				}
			GameManager.stageclear = true;
			GameManager.isCalledOnce = false;
			GameManager.startOnce = false;
		}
		}
	}
	/// <summary>
	/// Dive and climb state of this boss.
	/// </summary>
	private bool kakouchu;
	private bool taiatari;
    public Sprite[] bomb;
    private int i;
    private bool isCalledOnce = false;
    public AudioClip gekihaSE;
	public AudioClip hougekiSE;
    private AudioSource audioSource;
    private SpriteRenderer dm;
}
