/*
 * Runs a play session. StartPlay starts two self-rescheduling Invoke loops: one spawns enemies on
 * the ground or on a platform, and the other drops heart pickups. Both place their objects inside
 * borders that SetBorders should set first. Score drives difficulty by shortening spawn gaps and
 * opening more helmet skins, and each score gain shows a floating value, updates the play menu,
 * adds coins and asks skins to unlock.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager instance; 

    [Header("Background")]
    public Color[] bkgColors;
    public Camera cam;
    public SpriteRenderer ground;
    private int indexColor = 0;

    [Header("Prefabs")]
    public Ragdoll ragdollPlayer;
    public GameObject prefabRagdollEnemy1;
    public GameObject prefabRagdollEnemy2;
    public PlusCoinsInGame prefabPlusCoinsInGame;
    public GameObject prefabHeart;

    [Header("Prefabs blood")]
    public GameObject prefabBloodMin;
    public GameObject prefabBloodMiddle;
    public GameObject prefabBloodMax;

    private GameObject enemyOnGround;
    private GameObject enemyOnPlatform;

    private float leftBorder;
    private float rightBorder;
    private float topBorder;
    private float bottomBorder;

    private PlayMenu playMenu;

    private int score = 0;

    void Awake()
    {
        // Pickups and boosters reach this manager through the static field, so it must have woken
        // before they call it.
        instance = this;
    }

	// Use this for initialization
	void Start () {
       
	}

    public void SetBorders(float leftBorder1, float rightBorder1, float topBorder1, float bottomBorder1)
    {
        leftBorder = leftBorder1;
        rightBorder = rightBorder1;
        topBorder = topBorder1;
        bottomBorder = bottomBorder1;
    }

    public void StartPlay()
    {
        AddedEnemy();

        // Hearts begin after 15 seconds, and AddHeart then reschedules itself every 15 to 25
        // seconds.
        Invoke("AddHeart", 15f);
    }
  
    public void AddedEnemy()
    {
        // Integer Random.Range(0, 100) yields 0 to 99, so the values 51 to 99 send 49 percent of
        // spawns to a platform and the rest to the ground. Each spawn comes one second after this
        // call.
        if (Random.Range(0, 100) > 50)
        {
            Invoke("AddedEnemyToPlatform",1);
        }
        else
        {
            Invoke("AddedEnemyToGround", 1);
        }

        float tim = 0;
        
        // The gap to the next spawn shrinks as the score grows. For example, at score 20 it is 2.5
        // to 5.5 seconds, and above 30 it is 2 to 5.
        if (score > 30)
        {
            tim = Random.Range(2f, 5f);
        }
        else if (score > 15)
        {
            tim = Random.Range(2.5f, 5.5f);
        }
        else
        {
            tim = Random.Range(3f, 6f);
        }

        Invoke("AddedEnemy", tim);
    }
    
    public void AddedEnemyToGround()
    {
        float xPos = Random.Range(leftBorder, rightBorder);
        
        // Enemies appear ten units past the right border, and MoveEnemy walks them from there to
        // the random xPos at ground height.
        float endXPos = rightBorder + 10;
        float yPos = bottomBorder;
        
        enemyOnGround = Instantiate(prefabRagdollEnemy1);
        enemyOnGround.transform.position = new Vector3(endXPos, yPos, 0);

        AddWeaponAndHelmetToRagdoll(enemyOnGround.GetComponent<Ragdoll>());
        var moveEnemy = enemyOnGround.GetComponent<MoveEnemy>();
        
        if (moveEnemy)
        {
            moveEnemy.MoveTo(new Vector3(endXPos, yPos, 0), new Vector3(xPos, yPos, 0));
        }
    }

    public void AddedEnemyToPlatform()
    {
        float xPos = Random.Range(leftBorder, rightBorder);

        float endXPos = rightBorder + 10;
        float yPos = Random.Range(bottomBorder + 3, topBorder);

        enemyOnPlatform = Instantiate(prefabRagdollEnemy2);
        enemyOnPlatform.transform.position = new Vector3(endXPos, yPos, 0);

        // The ragdoll is read through MovePlatform before the null check below, so the platform
        // prefab must carry a MovePlatform.
        AddWeaponAndHelmetToRagdoll(enemyOnPlatform.GetComponent<MovePlatform>().ragdoll);
        var movePlatform = enemyOnPlatform.GetComponent<MovePlatform>();

        if (movePlatform)
        {
            movePlatform.MoveTo(new Vector3(endXPos, yPos, 0), new Vector3(xPos, yPos, 0),true);
        }
    }

    public void IncScore(int value,Vector3 pos)
    {
        score += value;
        var newcoin = Instantiate(prefabPlusCoinsInGame);
        newcoin.SetValue(value);
        newcoin.transform.position = pos + new Vector3(0,3.7f,0);

        GetPlayMenu().RefreshScore(score);
        CoinsManager.instance.IncCoins(value);

        SkinsManager.instance.TryUnlockSomething();
    }

    private PlayMenu GetPlayMenu()
    {
        // The menu is looked up on every call instead of reusing the cached field, so whichever
        // PlayMenu currently exists is the one updated.
        playMenu = FindObjectOfType<PlayMenu>();

        return playMenu;
    }

    public void AddWeaponAndHelmetToRagdoll(Ragdoll ragdoll)
    {
        string[] skinWeapons = { "skin1", "skin2", "skin3", "skin4", "skin5", "skin6", "skin7" };
        string[] skinHelmets = { "skin0", "skin5", "skin6", "skin7", "skin8", "skin1", "skin2", "skin3", "skin4" };

        int indexSkinWeapon = Random.Range(0, 7);
        int indexSkinHelmet = 0;

        // Helmet choices widen with score. Below 5 only the first five entries are used, each
        // later band adds one, and the last two entries appear only from score 15.
        if (score < 5)
        {
            indexSkinHelmet = Random.Range(0, 5);
        }
        else if (score < 10)
        {
            indexSkinHelmet = Random.Range(0, 6);
        }
        else if (score < 15)
        {
            indexSkinHelmet = Random.Range(0, 7);
        }
        else
        {
            indexSkinHelmet = Random.Range(0, 9);
        }

        ragdoll.AddedWeapon(SkinsManager.instance.GetWeaponInfo(skinWeapons[indexSkinWeapon]));
        ragdoll.AddedHelmet(SkinsManager.instance.GetHelmetInfo(skinHelmets[indexSkinHelmet]));
    }

    public int GetScore()
    {
        return score;
    }

    public void AddBlood(bool isHead, bool isDead, Vector3 position,Vector3 rot)
    {
        if (prefabBloodMax && prefabBloodMiddle && prefabBloodMin)
        {
            // Nothing spawns unless all three blood prefabs are assigned; the given rotation is
            // turned a further 130 degrees around z.
            rot.z += 130f;

            // Head hits take precedence, so a head hit that also kills still gets the largest
            // splash.
            if (isHead)
            {
                Instantiate(prefabBloodMax, position, Quaternion.Euler(rot));
            }
            else if (isDead)
            {
                Instantiate(prefabBloodMiddle, position, Quaternion.Euler(rot));
            }
            else
            {
                Instantiate(prefabBloodMin, position, Quaternion.Euler(rot));
            }
        }
    }

    private void AddHeart()
    {
        float xPos = Random.Range(leftBorder, rightBorder);
        float yPos = Random.Range(bottomBorder + 3, topBorder);

        var newObj = Instantiate(prefabHeart);
        newObj.transform.position = new Vector3(xPos,yPos,0);

        Invoke("AddHeart",Random.Range(15f,25f));
    }
}
