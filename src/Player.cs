/*
 * Controls a grid-hopping player: each frame it updates the score from its furthest x, rides logs
 * it stands on, reads keyboard or swipe input to hop one unit at a time, and dies below depthToDie
 * or beyond lengthToDie on z. Both input modes go through MoveCharacter, which blocks hops into
 * solid objects, snaps to whole x and z, and asks the terrain generator for new terrain.
 * GameManager's button handlers call Shoot and GoUpButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [SerializeField] private bool SwipeMode = true;
    [SerializeField] private TerrainGenerator terrainGenerator;
    [SerializeField] private GameObject bulletPrefab;
    
    public Player player;
    /// <summary>
    /// Swipe threshold in screen pixels that the pointer must travel from where the press began.
    /// </summary>
    public int pixelDistToDetect = 10;
    public bool invincible;
    public int depthToDie = -10;
    /// <summary>
    /// Half-width of the allowed z band; beyond ±lengthToDie the player dies, and keyboard left and
    /// right hops stop short of it.
    /// </summary>
    public int lengthToDie = 100;
    
    [SerializeField] private Text scoreText;
    [SerializeField]
    private GameObject onDeath;
    [SerializeField] private GameManager gameManager;

    private Animator animator;
    private int playerScore;
    private Rigidbody rb;
    private Vector2 startPos;
    private bool fingerDown;
    private bool pressUpButton;

    public AudioClip pan;
    
    // Start is called before the first frame update
    void Start()
    {
        
        animator = GetComponentInChildren<Animator>();
        rb = GetComponent<Rigidbody>();
    }

    public void Update()
    {
        playerScore = score(playerScore);

        
        // A timeScale of 0 means PauseGame is in effect, so movement, input and the death check
        // are all skipped.
        if (Time.timeScale != 0f)
        {
            
            // Looks up to 3 units below for a Logs-tagged collider; the speed of the Vehicle on it
            // or its parents moves the player along z each frame, and the log's animator, if any,
            // gets the PlayerOn trigger.
            if (Physics.Raycast(transform.position, -transform.up, out RaycastHit hit, 3)
                && hit.collider.tag == "Logs")
            {
                Vehicle log = hit.collider.GetComponentInParent<Vehicle>();


                rb.MovePosition(rb.position + new Vector3(0, 0, log.GetSpeed()) * Time.deltaTime);

                Animator logAnimation = log.GetComponentInChildren<Animator>();
                if (logAnimation != null) logAnimation.SetTrigger("PlayerOn");
            }

            if (!SwipeMode)
            {
                // Only one key is handled per frame, in this order: up is +x, left +z, right -z,
                // down -x, each also turning the body that way; F, Space or click shoots and
                // Escape pauses.
                if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Z))
                 {
                     rb.MoveRotation(Quaternion.Euler(0, 90, 0));
                     MoveCharacter(new Vector3(1, 0, 0));
                     Analytics.CustomEvent("Go up");
                 playerScore = score(playerScore);
                 
                    
                 }
                 else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.Q))
                 {
                     if (transform.position.z < lengthToDie)
                     {
                         rb.MoveRotation(Quaternion.Euler(0, 0, 0));
                         MoveCharacter(new Vector3(0, 0, 1));
                         Analytics.CustomEvent("Go left");
                     }
                 }
                 else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
                 {
                     if (transform.position.z > -lengthToDie)
                     {
                         rb.MoveRotation(Quaternion.Euler(0, -180, 0));
                         MoveCharacter(new Vector3(0, 0, -1));
                         Analytics.CustomEvent("Go right");
                     }
                 }
                 else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
                 {
                     rb.MoveRotation(Quaternion.Euler(0, -90, 0));
                     MoveCharacter(new Vector3(-1, 0, 0));
                     Analytics.CustomEvent("Go down");
                 }
                 else if (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Space)
                                                      || Input.GetMouseButtonDown(0))
                 {
                     Shoot();
                 }
                 else if (Input.GetKeyDown(KeyCode.Escape))
                 {
                     gameManager.PauseGame();
                 }
            }else if (SwipeMode)
            {
                SwipeModeOn();
            }
            
            // Passing true bypasses invincibility, so falling or leaving the band always kills.
            if (transform.position.y < depthToDie || transform.position.z < -lengthToDie ||
                transform.position.z > lengthToDie)
            {
                KillPlayer(true);
            }
        }
    }

    public void Shoot()
    {
        GetComponent<AudioSource>().PlayOneShot(pan);

        GameObject bullet = Instantiate(bulletPrefab);
        // Move the bullet position slightly in front of the player
        bullet.transform.position = transform.position + transform.forward;
        bullet.transform.forward = transform.forward;
    }

    /// <summary>
    /// A one-unit ray in the hop direction decides the move: an empty path, or a hit on a
    /// KillsPlayerOnContact or Transparent object, lets it through; anything else blocks it.
    /// </summary>
    public void MoveCharacter(Vector3 difference)
    {
        RaycastHit hit;
        bool somethingHit = Physics.Raycast(transform.position, difference, out hit, 1);
        if (!somethingHit || somethingHit && (hit.collider.CompareTag("KillsPlayerOnContact") || hit.collider.CompareTag("Transparent")))
        {
            animator.SetTrigger("hop");
            // Rounding keeps the player on the grid; e.g. (3.4, 0.5, -1.2) plus (1, 0, 0) becomes
            // (4, 0.5, -1), with y left unchanged.
            transform.position = roundVectorXZ(transform.position + difference);
            if (terrainGenerator != null) terrainGenerator.SpawnTerrain(false, transform.position);
        }
    }

    /// <summary>
    /// The score only rises, to the floor of x once x passes it; e.g. score 4 with x = 5.7 becomes
    /// 5, while x = 3 leaves it at 4. The text is rewritten on every call.
    /// </summary>
    int score(int score)
    {
        if (score< transform.position.x)
        {
            score = Mathf.FloorToInt(transform.position.x);
        }

        scoreText.text = "Score: " + score;
        return score;
       
    }

    Vector3 roundVectorXZ(Vector3 v)
    {
        return new Vector3(Mathf.Round(v.x), v.y, Mathf.Round(v.z));
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("KillsPlayerOnContact"))
        {
            KillPlayer();
        }
    }

    public void KillPlayer(bool noConditions = false)
    {
        // Invincibility only blocks unforced kills such as those from collisions.
        if (invincible == true && noConditions == false)
        {
            return;
        }

        Instantiate(onDeath, transform.position, Quaternion.identity);

        // Destroy takes effect at the end of the frame, so the game-over and analytics calls below
        // still run.
        Destroy(gameObject);
        FindObjectOfType<GameManager>().GameIsOver();
        Analytics.CustomEvent("Player died");
        
        Analytics.CustomEvent("Score", new Dictionary<string, object>
        {
            {"Best score", playerScore}
                
        });
    }

    /// <summary>
    /// Tracks one press at a time: the press's first frame stores startPos, and while held, the
    /// first direction to exceed pixelDistToDetect triggers one hop, checked as up, left, right,
    /// down. E.g. start (100, 200), threshold 10, pointer at (85, 205): up fails since 205 &lt;
    /// 210, left passes since 85 &lt;= 90, so the player hops +z. pressUpButton forces an up hop
    /// but is read only while a press is tracked.
    /// </summary>
    public void SwipeModeOn()
    {
        
        if (fingerDown == false && Input.GetMouseButtonDown(0))
        {
            startPos = Input.mousePosition;
            fingerDown = true;
        }
        if (fingerDown)
        {
            if (Input.mousePosition.y >= startPos.y + pixelDistToDetect || pressUpButton
) 
            {
                fingerDown = false;
                MoveCharacter(new Vector3(1, 0, 0));
                playerScore = score(playerScore);
                Analytics.CustomEvent("Go up");
                pressUpButton = false;
            }
            else if (Input.mousePosition.x <= startPos.x - pixelDistToDetect)
            {
                fingerDown = false;
                MoveCharacter(new Vector3(0, 0, 1));
                Analytics.CustomEvent("Go left");
            }
            else if (Input.mousePosition.x >= startPos.x + pixelDistToDetect)
            {
                fingerDown = false;
                MoveCharacter(new Vector3(0, 0, -1));
                Analytics.CustomEvent("Go right");
            }
            else if (Input.mousePosition.y <= startPos.y - pixelDistToDetect)
            {
                fingerDown = false;
                MoveCharacter(new Vector3(-1, 0, 0));
                Analytics.CustomEvent("Go down");
            }
        }

        if (fingerDown == true && Input.GetMouseButtonUp(0))
        {
            fingerDown = false;
        }
        

    }

    /// <summary>
    /// Only sets the flag; SwipeModeOn consumes and clears it on the next up hop.
    /// </summary>
    public void GoUpButton(bool pressButton)
    {
        if (pressButton)
        { 
            pressUpButton = true;
        }
        
    }
}
