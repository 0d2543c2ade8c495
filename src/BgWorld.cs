/*
 * Builds a side-scrolling level out of two pooled chunks, SM1 and SM2, that take turns being
 * rebuilt ahead of the player. Start clones every ground piece, coin and end marker each chunk can
 * use and parks them at posStart. FixedUpdate then runs a main state machine that raises start
 * flags for two sub machines. Each sub machine runs an intro coroutine: it picks a random style,
 * clears its chunk's pool and places that style's pieces row by row, one per frame, through
 * introduceChars. Once the player is iniOffset past a chunk's end marker, the chunk reports done
 * and the main machine restarts it at the other chunk's end marker, so the two chunks leapfrog.
 * GameAttribute.bgWorldReset sends both chunks back to idle and starts them again relative to the
 * player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] 
  public class BgWorld : MonoBehaviour {
	/// <summary>
	/// Main machine states. The sub machines reuse IDLE, INTRO, MOVING and COLLISION from this same
	/// numbering, so SM1_STATE and SM2_STATE are compared against these ids too.
	/// </summary>
	private const int IDLE = 0;
	private const int LOADING = 1;
  private const int START_SM1 = 2;
  private const int START_SM2 = 3;
  private const int WAIT = 4;
  private const int RESTART_SM1 = 5;
  private const int RESTART_SM2 = 6;
  
  private const int INTRO = 7;
  private const int MOVING = 8;
  private const int COLLISION = 9;
  private const int GAMEOVER = 10;
	private const int STARTAGAIN = 11;
	  
  /// <summary>
  /// Indexes into qBg. introduceChars also uses them to choose which loop-done flag to raise.
  /// </summary>
  private const int SM1 = 0;
  private const int SM2 = 1;

  /// <summary>
  /// These ids are compared with charName in introduceChars' switch next to GD's ids. C# rejects
  /// duplicate case labels, so no GD id used there can equal 0 to 3.
  /// </summary>
  private class PF_BG {
    //Sun Day and Sun Set
    public const int GreenStrip01 = 0;
    public const int GreenStrip02 = 1;
    public const int GreenStrip03 = 2;
    public const int GreenStrip04 = 3;
  }
  
  private class PF_ITEM {
    public const int Coin = 0;
  }
  
  /// <summary>
  /// Assigned in Start, so it stays null until Start has run.
  /// </summary>
  public static BgWorld instance;
  public GameObject spawn_Prefab;
  /// <summary>
  /// initBgs reads NumPF_BG[p] for each entry here, and introduceChars addresses
  /// gndComp[0..3].gndObj[0..3]. This list therefore needs four prefabs.
  /// </summary>
  public List<GameObject> gnd_Prefab = new List<GameObject>();
  /// <summary>
  /// NumPF_ITEM has a single entry and initBgs clones every coin from item_Prefab[0], so this list
  /// must hold exactly one prefab.
  /// </summary>
  public List<GameObject> item_Prefab = new List<GameObject>();
  
  /// <summary>
  /// Copies cloned per chunk for each ground prefab, in the same order as gnd_Prefab.
  /// </summary>
  private List<int> NumPF_BG = new List<int>() {
    4, 4, 4, 4  //Sun Day and Sun Set
  };
  
  private List<int> NumPF_ITEM = new List<int>() {
    2,  //Coin
  };
  
  /// <summary>
  /// Coin groups per chunk, reached as coinGrp[0..7]. Each group gets 12 coins, and introduceChars
  /// places at most nine of them.
  /// </summary>
  private int NumCOIN_GRP = 8;
  
  
  /// <summary>
  /// FixedUpdate does nothing until Start has built the pools and styles and set this.
  /// </summary>
  public bool loadingComplete = false;
  
  
  private int numQueueBgs = 2;
	/// <summary>
	/// One QueueBg per chunk, indexed by SM1 and SM2.
	/// </summary>
	private QueueBg[] qBg;
	private GameObject player;
  private BgStyles gs;
  private BgLut bl;
  
  /// <summary>
  /// MAIN_STATE holds main machine states. SM1_STATE and SM2_STATE hold IDLE, INTRO, MOVING or
  /// COLLISION.
  /// </summary>
  private int MAIN_STATE = 0;
  private int SM1_STATE = 0;
  private int SM2_STATE = 0;
  
  /// <summary>
  /// When this is false while the main machine is in WAIT, both start flags are cleared and the
  /// main machine returns to IDLE.
  /// </summary>
  private bool startMainSM = true;
  
  /// <summary>
  /// Raised by the main machine and picked up in the sub machine's IDLE state. A sub machine clears
  /// its own flag when its chunk is passed.
  /// </summary>
  private bool startHurdlesSM1 = false;
  private bool startHurdlesSM2 = false;
  
  /// <summary>
  /// True only for a chunk's first build after START_SM1 or START_SM2. It places the chunk relative
  /// to the player instead of at the other chunk's end marker.
  /// </summary>
  private bool firstIntroSM1Chars = false;
  private bool firstIntroSM2Chars = false;
  
  /// <summary>
  /// Set by a sub machine when its chunk is passed. WAIT consumes it and moves to RESTART_SM1 or
  /// RESTART_SM2.
  /// </summary>
  private bool hurdleSM1done = false;
  private bool hurdleSM2done = false;
  
  /// <summary>
  /// Raised at the end of the intro coroutine. The sub machine's INTRO state polls it.
  /// </summary>
  private bool introSM1done = false;
  private bool introSM2done = false;
	
	private int currSM1styleId = 0;
  private int currSM1styleName = 0;
  private int currSM2styleId = 0;
  private int currSM2styleName = 0;
  
  /// <summary>
  /// Handshake between an intro coroutine and the introduceChars run it starts. The intro clears
  /// the flag and then yields until introduceChars sets it. This works because each chunk runs only
  /// one row at a time.
  /// </summary>
  private bool introSM1LoopDone = false;
  private bool introSM2LoopDone = false;
  
  private int frameCnt = 0;
  
  /// <summary>
  /// Parking position for pooled objects that are not in use.
  /// </summary>
  private Vector3 posStart = new Vector3(-100.0f, -100.0f, 0.0f);
  private Vector3 angleLeft = new Vector3(0.0f, 0.0f, 0.0f);
  private Vector3 angleRight = new Vector3(0.0f, 180.0f, 0.0f);
  
  /// <summary>
  /// Chunk origins handed to introduceChars. Only x is ever written, so y and z stay 0.
  /// </summary>
  private Vector3 bgPosSM1 = Vector3.zero;
  private Vector3 bgPosSM2 = Vector3.zero;
  
  /// <summary>
  /// 96 / 12 = 8 column steps per chunk width. introduceChars computes a piece's local x as
  /// startCol * BgStep.
  /// </summary>
  private float BgWidth = 96.0f;
  private float BgStep = 12.0f;
  
  /// <summary>
  /// Local y for each GD row id (TOP, SUBT, MID, SUBB, BOT), chosen in introduceChars.
  /// </summary>
  private float topLy = 7.5f;
  private float subtLy = 2.5f;
  private float midLy = 0.5f;
  private float subbLy = -2.5f;
  private float botLy = -7.5f;
  
  /// <summary>
  /// Extra height added to a coin group's row y before its lookup-table path is applied.
  /// </summary>
  private float gnd0Yoff = 5.0f;
  private float gnd1Yoff = 4.0f;
  
  /// <summary>
  /// Used twice. A chunk counts as passed once the player is this far beyond its end marker, and
  /// first builds start this far behind the player before bgOffset is added.
  /// </summary>
  private float iniOffset = 20.0f;
  
  private float sm1BgOffset;
  private float sm2BgOffset;
  
  // Use this for initialization
  private void Start() {
    // initBgs fills the qBg containers made by the constructor. loadingComplete is set last, so
    // FixedUpdate cannot start an intro before gs and bl exist.
    instance = this;
  	initBgs();
  	initBgStyles();
    initBgLut();
    
  	this.startMainSM = true;
		loadingComplete = true;
  }
  
  /// <summary>
  /// Allocates the two QueueBg containers when the component is constructed, so they exist before
  /// Start's initBgs fills them.
  /// </summary>
  public BgWorld() {
    qBg = new QueueBg[this.numQueueBgs];
    for (int k = 0; k < this.numQueueBgs; k++) {
      qBg[k] = new QueueBg();
    }
  }
  
	private void FixedUpdate() {
		if (loadingComplete) {
			// Only the state machines stop while paused or after game over. An intro coroutine
			// that has already started keeps placing pieces, because it does not check these
			// flags.
			if (!GameAttribute.instance.pause && !GameAttribute.instance.gameOver) {
				moveBgs();
			}
		}
  }
	
	private void initBgs() {
    // Builds both chunks. Each chunk gets a root object, its own ground and coin clones, and an
    // end marker.
    for (int k = 0; k < this.numQueueBgs; k++) {
      GameObject go = (GameObject)Instantiate(spawn_Prefab, 
                                              posStart, 
                                              Quaternion.identity);
      go.name = "BgParentObj[" + k + "]";                                        
      qBg[k].parentObj = go;
    
      // Instance i of ground prefab p ends up at gndComp[p].gndObj[i], with bgItemIndex = p. This
      // is the addressing that introduceChars' switch relies on.
      for (int p = 0; p < gnd_Prefab.Count; p++) {
        for (int j = NumPF_BG[p], i = 0; i < j; i++) {
        
          GameObject gameObject = 
            (GameObject) Instantiate(gnd_Prefab[p],
                                     posStart, Quaternion.identity);
          gameObject.name = "BgItem[" + k + "][" + p + "][" + i + "]";
        
          BgItem gndTmp = gameObject.GetComponent<BgItem>();
                    
          gndTmp.bgItemIndex = p;
          
          // Every clone starts unparented, inactive and at posStart. This is the same state the
          // intro coroutines return pieces to when they clear a chunk.
          gndTmp.transform.parent = null;
          gndTmp.transform.position = posStart;
          
          
          gndTmp.bgItemActive = false;
          
          qBg[k].gndComp.Add(new GndComp());
          qBg[k].gndComp[p].gndObj.Add(gndTmp);
        }
      }
      
      // Same layout for item prefabs: instance i of prefab p goes to hurdle[p].itemObj[i].
      for (int p = 0; p < item_Prefab.Count; p++) {
        for (int j = NumPF_ITEM[p], i = 0; i < j; i++) {
        
          GameObject gameObject = 
            (GameObject) Instantiate(item_Prefab[p],
                                     posStart, Quaternion.identity);
          gameObject.name = "Item[" + k + "][" + p + "][" + i + "]";
        
          Item itemTmp = gameObject.GetComponent<Item>();
                    
          itemTmp.itemID = p;
          
          itemTmp.transform.parent = null;
          itemTmp.transform.position = posStart;
          
          
          itemTmp.itemActive = false;
          
          qBg[k].hurdle.Add(new HurdleComp());
          qBg[k].hurdle[p].itemObj.Add(itemTmp);
        }
      }
      
      // Coin groups are 12 clones of item_Prefab[0] each. itemID is the group index p, not the
      // prefab index, and each clone is tagged "Item".
      for (int p = 0; p < NumCOIN_GRP; p++) {
        for (int j = 12, i = 0; i < j; i++) {
        
          GameObject gameObject = (GameObject)
            Instantiate(item_Prefab[0],
                        posStart, Quaternion.identity);
          gameObject.name = "CoinGrp[" + k + "][" + p + "][" + i + "]";
          gameObject.tag = "Item";
          
          Item itemTmp = gameObject.GetComponent<Item>();
                    
          itemTmp.itemID = p;
          
          itemTmp.transform.parent = null;
          itemTmp.transform.position = posStart;
          
          
          itemTmp.itemActive = false;
          
          qBg[k].coinGrp.Add(new HurdleComp());
          qBg[k].coinGrp[p].itemObj.Add(itemTmp);
        }
      }
      
      // End marker for the chunk. introduceChars places it when it meets a GD.EP entry, and the
      // sub machine's MOVING state compares the player against it.
      qBg[k].EpObj = (GameObject)Instantiate(spawn_Prefab, 
                                              posStart, 
                                              Quaternion.identity);
      qBg[k].EpObj.name = "BgEpObj[" + k + "]";                                        
    }
  }
  
  private void initBgStyles() {
    gs = new BgStyles();
    gs.initBgStyles();
  }
  
  private void initBgLut() {
    bl = new BgLut();
    bl.initBgLut();
  }
  
  /// <summary>
  /// The sub machines dereference player in MOVING and in the intro coroutines, so they wait until
  /// IDLE has found it.
  /// </summary>
  private void moveBgs() {
    runMainSM();                  //Runs all the nested state machines!
    
    if (player != null) {
      runHurdlesSM1();
      runHurdlesSM2();
    }
  }
  
  private void runMainSM() {
    switch (MAIN_STATE) {
    case IDLE:
      // Looks the player up by name on every tick until it is found.
      if (player == null) {
        player = GameObject.Find("2D Character");
      }
      
      if (startMainSM && player != null) {
        MAIN_STATE = START_SM1;
      }
      break;
    // START_SM1 and START_SM2 run on consecutive ticks. Both raise the first-build flags, so both
    // chunks are placed relative to the player.
    case START_SM1:
      startHurdlesSM1 = true;
      firstIntroSM1Chars = true;
    
      MAIN_STATE = START_SM2;
      break;
    case START_SM2:
      startHurdlesSM2 = true;
      firstIntroSM2Chars = true;
             
      MAIN_STATE = WAIT;
      break;
    // Checks are ordered: a stop request comes first, then a reset, then SM1 done, then SM2 done.
    // At most one of them is handled per tick.
    case WAIT:
      if (!startMainSM) {
        //START SM1 state machine
        startHurdlesSM1 = false;
        
        //START SM2 state machine
        startHurdlesSM2 = false;
      
        MAIN_STATE = IDLE;
      }
      else if (GameAttribute.instance.bgWorldReset) {
				MAIN_STATE = STARTAGAIN;
			}
      else if (hurdleSM1done) {              //restart SM1...
        hurdleSM1done = false;
      
        MAIN_STATE = RESTART_SM1;
      }
      else if (hurdleSM2done) {              //restart SM2...
        hurdleSM2done = false;
      
        MAIN_STATE = RESTART_SM2;
      }
      break;
    case COLLISION:
      break;
    case GAMEOVER:
      break;
    
		case STARTAGAIN:
			// Waits until both sub machines have left MOVING through the reset check. Going back
			// to START_SM1 re-raises the first-build flags, so both chunks are rebuilt around the
			// player's current x.
			if (SM1_STATE == IDLE && SM2_STATE == IDLE) {
				GameAttribute.instance.bgWorldReset = false;
				MAIN_STATE = START_SM1;
				Debug.Log("START SM1");
			}
			break;
		
    case RESTART_SM1:
      // Unlike START_SM1, this leaves firstIntroSM1Chars false, so the rebuilt chunk is placed at
      // SM2's end marker.
      startHurdlesSM1 = true;
      
      MAIN_STATE = WAIT;
      break;
    case RESTART_SM2:
      startHurdlesSM2 = true;
      
      MAIN_STATE = WAIT;
      break;
    }
  }
  
  /// <summary>
  /// IDLE launches the intro coroutine and INTRO waits for it to finish. MOVING waits for the
  /// player to pass this chunk or for a reset, then returns to IDLE with hurdleSM1done raised.
  /// </summary>
  private void runHurdlesSM1() {
  
    switch (SM1_STATE) {
    case IDLE:
      if (startHurdlesSM1) {
        introSM1done = false;
        
        // The coroutine is started only once per build. INTRO just polls its done flag each tick.
        StartCoroutine(introSM1());
        SM1_STATE = INTRO;
      }
      break;
    case INTRO:
      if (introSM1done) {
        frameCnt = 0;
      
        SM1_STATE = MOVING;
      } else {
        SM1_STATE = INTRO;
      }
      break;
    case MOVING:
      // Example: with the end marker at x = 96 and the player at x = 120, 120 - 20 = 100 > 96, so
      // the chunk is done.
      if ((player.transform.position.x - iniOffset > 
           qBg[SM1].EpObj.transform.position.x) ||
					  (GameAttribute.instance.bgWorldReset)) {
        startHurdlesSM1 = false;
        firstIntroSM1Chars = false;
        hurdleSM1done = true;
        
        SM1_STATE = IDLE;
      } 
      break;
    case COLLISION:
      break;
    }
  }
  
  /// <summary>
  /// Rebuilds chunk SM1. It picks a style, returns the chunk's active pieces to posStart, chooses
  /// the chunk origin, then runs introduceChars for rows 0 to 4 in order, skipping rows with no
  /// entries.
  /// </summary>
  private IEnumerator introSM1() {
    int start, end;
    float bgOffset;
    float ep2x;
    int row0NumCnt, row1NumCnt, row2NumCnt, row3NumCnt, row4NumCnt;
    
    start = 0;
    end = 20;
    // Random.Range with int arguments excludes its maximum, so this picks one of 21 ids, 0 to 20.
    // gs.BgStyleObj must hold at least that many styles.
    currSM1styleId = Random.Range(start, end + 1);
    Debug.Log("BG currSM1styleId=" + currSM1styleId);
    
    currSM1styleName = gs.BgStyleObj[currSM1styleId].getStyleName();
    row0NumCnt = gs.BgStyleObj[currSM1styleId].getNumChars(0);
    row1NumCnt = gs.BgStyleObj[currSM1styleId].getNumChars(1);
    row2NumCnt = gs.BgStyleObj[currSM1styleId].getNumChars(2);
    row3NumCnt = gs.BgStyleObj[currSM1styleId].getNumChars(3);
    row4NumCnt = gs.BgStyleObj[currSM1styleId].getNumChars(4);
    
    ///RESET THE RECYCLING BINS!!!
    for (int p = 0; p < gnd_Prefab.Count; p++) {
      for (int k = NumPF_BG[p], j = 0; j < k; j++) {
        if (qBg[SM1].gndComp[p].gndObj[j].bgItemActive) {
          qBg[SM1].gndComp[p].gndObj[j].transform.position = posStart;
          qBg[SM1].gndComp[p].gndObj[j].bgItemActive = false;
          // Unparenting matters because introduceChars moves parentObj to the new origin. A piece
          // left as a child would be carried along with it instead of staying parked.
          qBg[SM1].gndComp[p].gndObj[j].transform.parent = null;
        }
      }
    }
    
    // The yields between clearing passes spread the work over several frames.
    yield return 0;
    for (int p = 0; p < item_Prefab.Count; p++) {
      for (int k = NumPF_ITEM[p], j = 0; j < k; j++) {
        if (qBg[SM1].hurdle[p].itemObj[j].itemActive) {
          qBg[SM1].hurdle[p].itemObj[j].transform.position = posStart;
          qBg[SM1].hurdle[p].itemObj[j].itemActive = false;
          qBg[SM1].hurdle[p].itemObj[j].transform.parent = null;
        }
      }
    }
    
    yield return 0;
    for (int p = 0; p < NumCOIN_GRP; p++) {
      // Only coins 0 to 8 are cleared. The largest coin path in introduceChars places nine coins
      // (k < 9), so these are the only indices that can be active.
      for (int k = 9, j = 0; j < k; j++) {
        if (qBg[SM1].coinGrp[p].itemObj[j].itemActive) {
          qBg[SM1].coinGrp[p].itemObj[j].transform.position = posStart;
          qBg[SM1].coinGrp[p].itemObj[j].itemActive = false;
          qBg[SM1].coinGrp[p].itemObj[j].transform.parent = null;
        }
      }
    }
    
    // On a first build the chunk origin is player.x - 20 + 48 = player.x + 28. On later builds
    // bgOffset is not used.
    if (firstIntroSM1Chars) {
      bgOffset = BgWidth / 2.0f;
    } else {
      bgOffset = BgWidth;
    }
    
    //get previous x-position of other SM
    ep2x = qBg[SM2].EpObj.transform.position.x;
    
		if (firstIntroSM1Chars) {
      bgPosSM1.x = player.transform.position.x - iniOffset + bgOffset;
    } else {
      // Later builds start exactly at SM2's end marker, so this chunk continues where the other
      // one ends.
      bgPosSM1.x = ep2x;
    }
    
    yield return 0; 
    
    //BACK-BORDER
    
    if (row0NumCnt > 0) {
      // Rows run one after another. The loop yields until introduceChars signals the end of the
      // row.
      introSM1LoopDone = false;
      
      StartCoroutine(introduceChars(SM1, 0, currSM1styleId, 
                                    bgPosSM1));
      while (!introSM1LoopDone) {
        yield return 0;
      }
    }
    
    //TOP-BORDER
    if (row1NumCnt > 0) {
      introSM1LoopDone = false;
      
      StartCoroutine(introduceChars(SM1, 1, currSM1styleId, 
                                    bgPosSM1));
      while (!introSM1LoopDone) {
        yield return 0;
      }
    }
    
    //SUB-TOP-BORDER
    if (row2NumCnt > 0) {
      introSM1LoopDone = false;
      
      StartCoroutine(introduceChars(SM1, 2, currSM1styleId, 
                                    bgPosSM1));
      while (!introSM1LoopDone) {
        yield return 0;
      }
    }
    
    //SUB-BOTTOM-BORDER
    if (row3NumCnt > 0) {
      introSM1LoopDone = false;
      
      StartCoroutine(introduceChars(SM1, 3, currSM1styleId, 
                                    bgPosSM1));
      while (!introSM1LoopDone) {
        yield return 0;
      }
    }
    
    //BOTTOM-BORDER
    if (row4NumCnt > 0) {
      introSM1LoopDone = false;
      
      StartCoroutine(introduceChars(SM1, 4, currSM1styleId, 
                                    bgPosSM1));
      while (!introSM1LoopDone) {
        yield return 0;
      }
    }
    
    // Lets runHurdlesSM1's INTRO state move to MOVING.
    introSM1done = true;
  }
  
  /// <summary>
  /// Mirrors runHurdlesSM1 for chunk SM2, except that frameCnt is not reset on entering MOVING.
  /// </summary>
  private void runHurdlesSM2() {
  
    switch (SM2_STATE) {
    case IDLE:
      if (startHurdlesSM2) {
        introSM2done = false;
        
        StartCoroutine(introSM2());
        SM2_STATE = INTRO;
      }
      break;
    case INTRO:
      if (introSM2done) {
        SM2_STATE = MOVING;
      } else {
        SM2_STATE = INTRO;
      }
      break;
    case MOVING:
      if ((player.transform.position.x - iniOffset > 
           qBg[SM2].EpObj.transform.position.x) ||
					  (GameAttribute.instance.bgWorldReset)) {
        firstIntroSM2Chars = false;
        
        startHurdlesSM2 = false;
        
        hurdleSM2done = true;
        
        SM2_STATE = IDLE;
      } 
      break;
    case COLLISION:
      break;
    }
  }
  
  /// <summary>
  /// Mirrors introSM1 for chunk SM2, with its own origin offset and SM1's end marker as the anchor.
  /// </summary>
  private IEnumerator introSM2() {
    int start, end;
    float bgOffset;
    float ep1x;
    int row0NumCnt, row1NumCnt, row2NumCnt, row3NumCnt, row4NumCnt;
    
    start = 0;
    end = 20;
    currSM2styleId = Random.Range(start, end + 1);
    
    currSM2styleName = gs.BgStyleObj[currSM2styleId].getStyleName();
    row0NumCnt = gs.BgStyleObj[currSM2styleId].getNumChars(0);
    row1NumCnt = gs.BgStyleObj[currSM2styleId].getNumChars(1);
    row2NumCnt = gs.BgStyleObj[currSM2styleId].getNumChars(2);
    row3NumCnt = gs.BgStyleObj[currSM2styleId].getNumChars(3);
    row4NumCnt = gs.BgStyleObj[currSM2styleId].getNumChars(4);
    
    ///RESET THE RECYCLING BINS!!!
    for (int p = 0; p < gnd_Prefab.Count; p++) {
      for (int k = NumPF_BG[p], j = 0; j < k; j++) {
        if (qBg[SM2].gndComp[p].gndObj[j].bgItemActive) {
          qBg[SM2].gndComp[p].gndObj[j].transform.position = posStart;
          qBg[SM2].gndComp[p].gndObj[j].bgItemActive = false;
          qBg[SM2].gndComp[p].gndObj[j].transform.parent = null;
        }
      }
    }
    
    yield return 0;
    for (int p = 0; p < item_Prefab.Count; p++) {
      for (int k = NumPF_ITEM[p], j = 0; j < k; j++) {
        if (qBg[SM2].hurdle[p].itemObj[j].itemActive) {
          qBg[SM2].hurdle[p].itemObj[j].transform.position = posStart;
          qBg[SM2].hurdle[p].itemObj[j].itemActive = false;
          qBg[SM2].hurdle[p].itemObj[j].transform.parent = null;
        }
      }
    }
    
    yield return 0;
    for (int p = 0; p < NumCOIN_GRP; p++) {
      for (int k = 9, j = 0; j < k; j++) {
        if (qBg[SM2].coinGrp[p].itemObj[j].itemActive) {
          qBg[SM2].coinGrp[p].itemObj[j].transform.position = posStart;
          qBg[SM2].coinGrp[p].itemObj[j].itemActive = false;
          qBg[SM2].coinGrp[p].itemObj[j].transform.parent = null;
        }
      }
    }
    
    if (firstIntroSM2Chars) {
      // On the first build, 96 + 48 = 144 gives an origin of player.x + 124. That is 96 past SM1's
      // player.x + 28, one BgWidth further on.
      bgOffset = BgWidth + BgWidth / 2.0f;
    } else {
      bgOffset = BgWidth;
    }
    
    //get previous x-position of other SM
    ep1x = qBg[SM1].EpObj.transform.position.x;
    
    if (firstIntroSM2Chars) {
      bgPosSM2.x = player.transform.position.x - iniOffset + bgOffset;
    } else {
      // Later builds start at SM1's end marker.
      bgPosSM2.x = ep1x;
    }
    
    yield return 0; 
    
    //BACK-BORDER

    if (row0NumCnt > 0) {
      introSM2LoopDone = false;
      
      StartCoroutine(introduceChars(SM2, 0, currSM2styleId, 
                                    bgPosSM2));
      while (!introSM2LoopDone) {
        yield return 0;
      }
    }
    
    //TOP-BORDER
    if (row1NumCnt > 0) {
      introSM2LoopDone = false;
      
      StartCoroutine(introduceChars(SM2, 1, currSM2styleId, 
                                    bgPosSM2));
      while (!introSM2LoopDone) {
        yield return 0;
      }
    }
    
    //SUB-TOP-BORDER
    if (row2NumCnt > 0) {
      introSM2LoopDone = false;
      
      StartCoroutine(introduceChars(SM2, 2, currSM2styleId, 
                                    bgPosSM2));
      while (!introSM2LoopDone) {
        yield return 0;
      }
    }
    
    //SUB-BOTTOM-BORDER
    if (row3NumCnt > 0) {
      introSM2LoopDone = false;
      
      StartCoroutine(introduceChars(SM2, 3, currSM2styleId, 
                                    bgPosSM2));
      while (!introSM2LoopDone) {
        yield return 0;
      }
    }
    
    //BOTTOM-BORDER
    if (row4NumCnt > 0) {
      introSM2LoopDone = false;
      
      StartCoroutine(introduceChars(SM2, 4, currSM2styleId, 
                                    bgPosSM2));
      while (!introSM2LoopDone) {
        yield return 0;
      }
    }
    
    introSM2done = true;
  }
  
  /// <summary>
  /// Places every entry of one style row into chunk SM, one entry per frame, under the chunk's
  /// parentObj at bgpos. It then raises that chunk's loop-done flag.
  /// </summary>
  private IEnumerator introduceChars(int SM, int row, int style, Vector3 bgpos) {
    int[] ret;
    int startCol, startRow, charName, charRpath;
    int cnt = gs.BgStyleObj[style].getNumChars(row);
    int ic = 0;
    float lx, ly = 0.0f;
    
    for (int i = 0; i < cnt; i++) {
      //get chars from previously generated style
      ret = gs.BgStyleObj[style].getChars(row, i);
      
      // Each entry from getChars holds, in order, a column, a row id and a piece id. charName
      // selects the switch case below.
      startCol = ret[0];
      startRow = ret[1];
      charName = ret[2];
      charRpath = ret[3];
    
      // End markers sit one step past their column. For example, startCol 7 gives 7 * 12 + 12 =
      // 96.
      if (charName == GD.EP) {
        lx = startCol * BgStep + BgStep;
      } else {
        lx = startCol * BgStep;
      }
    
      // If startRow matches none of these ids, ly keeps its value from the previous entry.
      // Initially that value is 0.
      if (startRow == GD.TOP) {
        ly = topLy;
      } else if (startRow == GD.SUBT) {
        ly = subtLy;
      } else if (startRow == GD.MID) {
        ly = midLy;
      } else if (startRow == GD.SUBB) {
        ly = subbLy;
      } else if (startRow == GD.BOT) {
        ly = botLy;
      }
      
      // Sets the same bgpos on every pass. Children keep their localPosition, so their world
      // position is bgpos plus the local offset.
      qBg[SM].parentObj.transform.position = bgpos;
      
      // Each ground case moves a single pooled instance. If a row lists the same piece id twice,
      // the same object is moved again, and only the last placement remains.
      switch (charName) {
      case PF_BG.GreenStrip01:
        qBg[SM].gndComp[0].gndObj[0].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[0].gndObj[0].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[0].gndObj[0].bgItemActive = true;
        break;
      case PF_BG.GreenStrip02:
        qBg[SM].gndComp[0].gndObj[1].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[0].gndObj[1].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[0].gndObj[1].bgItemActive = true;
        break;
      case PF_BG.GreenStrip03:
        qBg[SM].gndComp[0].gndObj[2].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[0].gndObj[2].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[0].gndObj[2].bgItemActive = true;
        break;
      case PF_BG.GreenStrip04:
        qBg[SM].gndComp[0].gndObj[3].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[0].gndObj[3].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[0].gndObj[3].bgItemActive = true;
        break;
        
      case GD.GND1_S0:
        qBg[SM].gndComp[1].gndObj[0].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[1].gndObj[0].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[1].gndObj[0].bgItemActive = true;
        break;
      case GD.GND1_S1:
        qBg[SM].gndComp[1].gndObj[1].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[1].gndObj[1].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[1].gndObj[1].bgItemActive = true;
        break;
      case GD.GND1_S2:
        qBg[SM].gndComp[1].gndObj[2].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[1].gndObj[2].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[1].gndObj[2].bgItemActive = true;
        break;
      case GD.GND1_S3:
        qBg[SM].gndComp[1].gndObj[3].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[1].gndObj[3].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[1].gndObj[3].bgItemActive = true;
        break;
        
      case GD.GND2_S0:
        qBg[SM].gndComp[2].gndObj[0].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[2].gndObj[0].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[2].gndObj[0].bgItemActive = true;
        break;
      case GD.GND2_S1:
        qBg[SM].gndComp[2].gndObj[1].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[2].gndObj[1].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[2].gndObj[1].bgItemActive = true;
        break;
      case GD.GND2_S2:
        qBg[SM].gndComp[2].gndObj[2].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[2].gndObj[2].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[2].gndObj[2].bgItemActive = true;
        break;
      case GD.GND2_S3:
        qBg[SM].gndComp[2].gndObj[3].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[2].gndObj[3].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[2].gndObj[3].bgItemActive = true;
        break;
        
      case GD.GND3_S0:
        qBg[SM].gndComp[3].gndObj[0].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[3].gndObj[0].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[3].gndObj[0].bgItemActive = true;
        break;
      case GD.GND3_S1:
        qBg[SM].gndComp[3].gndObj[1].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[3].gndObj[1].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[3].gndObj[1].bgItemActive = true;
        break;
      case GD.GND3_S2:
        qBg[SM].gndComp[3].gndObj[2].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[3].gndObj[2].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[3].gndObj[2].bgItemActive = true;
        break;
      case GD.GND3_S3:
        qBg[SM].gndComp[3].gndObj[3].transform.parent = 
          qBg[SM].parentObj.transform;
        qBg[SM].gndComp[3].gndObj[3].transform.localPosition = 
          new Vector3(lx, ly, 0);
        qBg[SM].gndComp[3].gndObj[3].bgItemActive = true;
        break;
      ////
      case GD.GND0_COINGRP_LIN:
        // Example: on the TOP row, ly = 7.5 + 5 = 12.5. Coin k then sits at (lx + x_k, 12.5 - y_k)
        // from COS_LUT0, for k = 0 to 5.
        int pathIndex0 = 6;
        ly += gnd0Yoff;
        
        for (int k = 0; k < pathIndex0; k++) {
          float nlx = lx + bl.BgLutObj[GD.COS_LUT0].getX(k);
          float nly = ly - bl.BgLutObj[GD.COS_LUT0].getY(k);
          
          qBg[SM].coinGrp[0].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[0].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[0].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND0_COINGRP_GIG_GAG:
        int pathIndex1 = 8;
        // Unlike the other groups, this one uses a fixed +3 lift and adds the table's y instead of
        // subtracting it.
        ly += 3.0f;
        for (int k = 0; k < pathIndex1; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT0].getX(k);
          float nly = ly + bl.BgLutObj[GD.SIN_LUT0].getY(k);
          
          qBg[SM].coinGrp[1].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[1].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[1].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND1_COINGRP_LIN:
        int pathIndex2 = 7;
        // Seven coins of coinGrp[2] follow SIN_LUT1 downward from the lifted row height.
        ly += gnd1Yoff;
        
        for (int k = 0; k < pathIndex2; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT1].getX(k);
          float nly = ly - bl.BgLutObj[GD.SIN_LUT1].getY(k);
          
          qBg[SM].coinGrp[2].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[2].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[2].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND1_COINGRP_RND:
        // Eight coins of coinGrp[3] follow SIN_LUT2.
        int pathIndex3 = 8;
        ly += gnd1Yoff;
        
        for (int k = 0; k < pathIndex3; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT2].getX(k);
          float nly = ly - bl.BgLutObj[GD.SIN_LUT2].getY(k);
          
          qBg[SM].coinGrp[3].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[3].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[3].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
        
      case GD.GND2_COINGRP_LIN:
        // Six coins of coinGrp[4] on COS_LUT1, with the same 5-unit lift as GND0_COINGRP_LIN.
        int pathIndex4 = 6;
        ly += gnd0Yoff;
        
        for (int k = 0; k < pathIndex4; k++) {
          float nlx = lx + bl.BgLutObj[GD.COS_LUT1].getX(k);
          float nly = ly - bl.BgLutObj[GD.COS_LUT1].getY(k);
          
          qBg[SM].coinGrp[4].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[4].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[4].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND2_COINGRP_RND:
        // Same path as GND0_COINGRP_GIG_GAG but with nine coins, one more than it uses.
        int pathIndex5 = 9;
        ly += 3.0f;
        for (int k = 0; k < pathIndex5; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT0].getX(k);
          float nly = ly + bl.BgLutObj[GD.SIN_LUT0].getY(k);
          
          qBg[SM].coinGrp[5].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[5].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[5].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND3_COINGRP_LIN:
        int pathIndex6 = 6;
        // Six coins of coinGrp[6] on SIN_LUT1, the same table that GND1_COINGRP_LIN uses.
        ly += gnd1Yoff;
        
        for (int k = 0; k < pathIndex6; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT1].getX(k);
          float nly = ly - bl.BgLutObj[GD.SIN_LUT1].getY(k);
          
          qBg[SM].coinGrp[6].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[6].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[6].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND3_COINGRP_RND:
        int pathIndex7 = 6;
        // Six coins of coinGrp[7] on SIN_LUT2.
        ly += gnd1Yoff;
        
        for (int k = 0; k < pathIndex7; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT2].getX(k);
          float nly = ly - bl.BgLutObj[GD.SIN_LUT2].getY(k);
          
          qBg[SM].coinGrp[7].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[7].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[7].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      // The GND4 groups reuse coinGrp[7], the same coins as GND3_COINGRP_RND; whichever of them is
      // placed last in a chunk holds those coins.
      case GD.GND4_COINGRP_new1:
        int pathIndex8 = 9;
        ly += gnd1Yoff;
        
        for (int k = 0; k < pathIndex8; k++) {
          float nlx = lx + bl.BgLutObj[GD.SIN_LUT3].getX(k);
          float nly = ly - bl.BgLutObj[GD.SIN_LUT3].getY(k);
          
          qBg[SM].coinGrp[7].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[7].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[7].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      case GD.GND4_COINGRP_new2:
        int pathIndex9 = 9;
        ly += gnd1Yoff;
        
        for (int k = 0; k < pathIndex9; k++) {
          // Same as GND4_COINGRP_new1 except that the path comes from COS_LUT3.
          float nlx = lx + bl.BgLutObj[GD.COS_LUT3].getX(k);
          float nly = ly - bl.BgLutObj[GD.COS_LUT3].getY(k);
          
          qBg[SM].coinGrp[7].itemObj[k].transform.parent = 
            qBg[SM].parentObj.transform;
          
          qBg[SM].coinGrp[7].itemObj[k].transform.localPosition = 
            new Vector3(nlx, nly, 0.0f);
          
          qBg[SM].coinGrp[7].itemObj[k].itemActive = true;
          ic += 1;
        }
        break;
      ////
      case GD.EP:
        // The marker's world x becomes bgpos.x + lx. The sub machine's passing test compares
        // against it, and the other chunk's next build reads it as its origin.
        qBg[SM].EpObj.transform.parent = qBg[SM].parentObj.transform;
        qBg[SM].EpObj.transform.localPosition = new Vector3(lx, ly, 0);
      
        // Overwrites lx and ly with the marker's world position. ly is carried into the next entry
        // only if that entry's row id matches none of the row cases.
        lx = qBg[SM].EpObj.transform.position.x;
        ly = qBg[SM].EpObj.transform.position.y;
        break;
    
      }
      // Placing one entry per frame spreads a row's setup across frames.
      yield return 0;
    }
    
    // Releases the intro coroutine waiting on this chunk, so it can start the next row.
    if (SM == SM1) {
      introSM1LoopDone = true;
    } else {
      introSM2LoopDone = true;
    }
  }
  
  [System.Serializable]
  public class GndComp {
    public List<BgItem> gndObj = new List<BgItem>();
  }
  
  [System.Serializable]
  public class HurdleComp {
    public List<Item> itemObj = new List<Item>();
  }
  
  [System.Serializable]
  public class QueueBg {
    public GameObject parentObj;
    public List<GndComp> gndComp = new List<GndComp>();
    public List<HurdleComp> hurdle = new List<HurdleComp>();
    public List<HurdleComp> coinGrp = new List<HurdleComp>();
    public GameObject EpObj;
  }
}
