/*
 * Runs the second boss while the game is unpaused, with two funnels spawned four blocks to either
 * side and found again by name each frame. Mode 0 descends toward the player's column to eleven
 * blocks below the top edge, mode 1 strafes between the sides, and mode 2 follows the player's x.
 * Roughly every nine seconds mode 1 hands over to mode 2, which returns when funnel1 is level with
 * the boss. Above level 3 it fires single shells while above the player, and death runs Bakuhatsu
 * once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Boss1Control : MonoBehaviour {

	public GameObject pause0;

	public GameObject sentouki;
	/// <summary>
	/// Static: one hit flash flag for every Boss1Control instance.
	/// </summary>
	static bool damage;

	Vector2 test;

	Vector3 StartPos;
	Vector3 CurrentPos;

	public bool bom;
	public int mode;

	/// <summary>
	/// Copied from GameManager at creation: level gates firing and sets the score, j scales the
	/// descent, m is the firing threshold.
	/// </summary>
	int level = GameManager.level;
	int j = GameManager.fallspeed;
	int l;
	int m = GameManager.danma;

	GameObject boss1;
	public GameObject bomb1;
	public GameObject bomb2;
	public GameObject bomb3;
	public GameObject bomb4;

	public GameObject bombPrefab;
	public GameObject funnelPrefab;
	public GameObject houdanPrefab;
	public GameObject houdan2Prefab;
	GameObject gameManager;
	public GameObject funnel1;
	public GameObject funnel2;
	public int life = 20;
	public int posi = 1;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");
		boss1 = GameObject.Find("boss1");
		Transform myTransform = this.transform;
		StartPos = myTransform.position;
		audioSource = gameObject.GetComponent<AudioSource>();


		Vector3 viewPos = Camera.main.WorldToScreenPoint(StartPos);
		// The funnels are found by name in Update, so these names matter; these locals do not
		// write the public funnel fields.
		GameObject funnel1 = Instantiate(funnelPrefab);
		funnel1.name = "funnel1";
		funnel1.GetComponent<FunnelControl>().posi=1;
		Vector3 TempPos = funnel1.transform.position;
		// Four blocks left and right of the boss in screen pixels, 192 px each side at block 48.
		float Xpos1 = viewPos.x - GameManager.block*4;
		float Ypos1 = viewPos.y;
		float Zpos1 = 100.0f;
		TempPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		funnel1.transform.position = TempPos;
		GameObject funnel2 = Instantiate(funnelPrefab);
		funnel2.name = "funnel2";
		funnel2.GetComponent<FunnelControl>().posi=2;
		Vector3 TempPos2 = funnel2.transform.position;
		float Xpos2 = viewPos.x + GameManager.block*4;
		float Ypos2 = viewPos.y;
		float Zpos2 = 100.0f;
		TempPos2 = Camera.main.ScreenToWorldPoint(new Vector3(Xpos2, Ypos2, Zpos2));
		funnel2.transform.position = TempPos2;
	}

	// Update is called once per frame
	void Update () {
		//ポーズ
		pause0= GameObject.Find("pause0");
		if (!pause0.GetComponent<PauseControl>().pause)
		{
			i++;

		Transform myTransform = this.transform;
		CurrentPos = myTransform.position;
		Vector3 viewPos, TempPos,TempPos2;
			float Xpos1 = CurrentPos.x;
			float Ypos1 = CurrentPos.y;
			float Zpos1 = 100.0f;
			viewPos = Camera.main.WorldToScreenPoint(new Vector3(Xpos1, Ypos1, Zpos1));
			Xpos1 = viewPos.x;
			Ypos1 = viewPos.y;
			Zpos1 = 100.0f;
			funnel1= GameObject.Find("funnel1");
			funnel2 = GameObject.Find("funnel2");

			FunnelControl funnelContr = funnel1.GetComponent<FunnelControl>();
			FunnelControl funnelContr2 = funnel2.GetComponent<FunnelControl>();
			// funnel1's screen height decides when mode 2 may end.
			TempPos2 = Camera.main.WorldToScreenPoint(funnel1.transform.position);
		  // About nine seconds of frames. Entering mode 2 clears both funnels' isCalledOnce;
		  // leaving it needs funnel1 within 5 pixels of the boss's height. As i is not reset in
		  // mode 0, a descent longer than nine seconds leaves mode 1 after one frame.
		  if(i>9/Time.deltaTime){
			  if(mode==1){
				  mode = 2;
				  funnelContr.isCalledOnce = false;
				  funnelContr2.isCalledOnce = false;
				  i=0;
			  }else if(mode==2&&TempPos2.y<Ypos1+5&&TempPos2.y>Ypos1-5){
				  mode = 1;
				  i=0;
			  }
		  }
			if(mode==0&&!bom){
				// Eleven blocks below the top: at block 48 on a 1080 pixel screen the descent ends
				// at y 552.
				if(viewPos.y>Screen.height-GameManager.block*11){
					sentouki = GameObject.Find("sentouki2");
					if(sentouki!=null){
					TempPos = sentouki.GetComponent<Transform>().position;
					TempPos = Camera.main.WorldToScreenPoint(TempPos);
					if(Xpos1 > TempPos.x){
						// Steps here use GameManager.dt rather than Time.deltaTime: 60 px per unit
						// of dt at a 48 pixel block.
						Xpos1 -= 60.0f * GameManager.dt*GameManager.block/48;
					}else if(Xpos1 < TempPos.x){
						Xpos1 += 60.0f * GameManager.dt*GameManager.block/48;
					}
					}
					Ypos1 -= j*60 * GameManager.dt*GameManager.block/48;
					viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
					transform.position = viewPos;
				}else{
					mode=1;
				}
			}
			if(mode==1&&!bom){
				// The two checks run in turn, so on a direction flip the return step also runs and
				// the boss holds still that frame.
				if(posi==1){
					Xpos1 -= 180.0f * GameManager.dt*GameManager.block/48;
					if(Xpos1 < GameManager.block*4){
						posi=2;
					}
				}
				if(posi==2){
					Xpos1 += 180.0f * GameManager.dt*GameManager.block/48;
					if(Xpos1 > Screen.width -GameManager.block*4){
						posi=1;
					}
				}

				viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
				transform.position = viewPos;
			}
				// Follows the player's x only; height is unchanged, and with no player the boss
				// stays put.
				if(mode==2&&!bom){
				sentouki = GameObject.Find("sentouki2");
				if(sentouki!=null){
					TempPos = sentouki.GetComponent<Transform>().position;
					TempPos = Camera.main.WorldToScreenPoint(TempPos);
					if(Xpos1 > TempPos.x){
						Xpos1 -= 60.0f * GameManager.dt*GameManager.block/48;
					}else if(Xpos1 < TempPos.x){
						Xpos1 += 60.0f * GameManager.dt*GameManager.block/48;
					}
					viewPos = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
					transform.position = viewPos;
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
			//砲弾
			if(level>3){
				sentouki= GameObject.Find("sentouki2");
				if(sentouki!=null){
				TempPos = sentouki.GetComponent<Transform>().position;
				TempPos = Camera.main.WorldToScreenPoint(TempPos);
				l++;
				// Random.Range with int bounds excludes the maximum, so l gains 2 to 5 a frame,
				// 3.5 on average; m 70 is passed after about 20 frames.
				int rand = UnityEngine.Random.Range(1, 5);
				l = l + rand;
				// Needs the boss above the player and more than a block inside both side edges to
				// fire; l resets either way, so a blocked shot waits a full interval.
				if(l>m&&Ypos1>TempPos.y){
					if(Xpos1>GameManager.block&&Xpos1<Screen.width-GameManager.block){
					GameObject houdanobj;
					houdanobj = Instantiate(houdanPrefab);
					houdanobj.transform.position = viewPos;
						audioSource.PlayOneShot(hougekiSE);
					}
					l=0;
				}
				}
			}
		}
    }
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "tama"&&bom==false){
			// The hit that finds life at 0 kills: 21 hits at the default 20, and bom then shuts
			// out later hits.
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
		// An object tagged waku or uewaku removes the boss with no explosions, score or stage
		// clear.
		if(other.gameObject.tag == "waku"||other.gameObject.tag == "uewaku"){
			Destroy (gameObject);
		}
	}
	/// <summary>
	/// The tint fades over 10 frames to (1,0.5,0.5,0.6) and back over 10, then damage clears and
	/// the sprite turns white.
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
	/// Four explosions 0.3 s apart at the corners 48 pixels diagonally out from the boss's screen
	/// position: up-left, down-right, up-right, down-left.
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
		Xpos1 -= 48;
		Ypos1 += 48;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb1.transform.position = viewPos;

		yield return new WaitForSeconds(0.3f);

		GameObject bomb2 = Instantiate(bombPrefab);
		bomb2.name = "bomb2";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Xpos1 += 48;
		Ypos1 -= 48;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb2.transform.position = viewPos;


		yield return new WaitForSeconds(0.3f);


		GameObject bomb3 = Instantiate(bombPrefab);
		bomb3.name = "bomb3";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Xpos1 += 48;
		Ypos1 += 48;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb3.transform.position = viewPos;


		yield return new WaitForSeconds(0.3f);


		GameObject bomb4 = Instantiate(bombPrefab);
		bomb4.name = "bomb4";
		Xpos1 = TempPos.x;
		Ypos1 = TempPos.y;
		Xpos1 -= 48;
		Ypos1 -= 48;
		viewPos  = Camera.main.ScreenToWorldPoint(new Vector3(Xpos1, Ypos1, Zpos1));
		bomb4.transform.position = viewPos;
		// Polls every second frame until bomb4 is gone, however long a pause holds it.
		while(bomb4 != null){
		yield return null;
		yield return null;

		// Destroy is deferred to the end of the frame, so the lines below still run.
		if (bomb4 == null) {
				Destroy (gameObject);
			
				// Adds 1000 per level as read at creation, 4000 at level 4.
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

    public Sprite[] bomb;
    private int i;
    private bool isCalledOnce = false;
    public AudioClip gekihaSE;
	public AudioClip hougekiSE;
    private AudioSource audioSource;
    private SpriteRenderer dm;
}
