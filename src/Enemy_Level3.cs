/*
 * Drives a boss that tracks the player along x at a fixed z offset, fires projectiles on a random
 * timer, jumps at random and now and then runs one of three sweep attacks. Update follows the
 * player unless an attack is running, rolls randomValue only near x = 0, then lets SuperAttack
 * dispatch on it. The attacks share attackInAction, phaseSuperAttack and endPhaseAttack: each sets
 * attackInAction, flips phaseSuperAttack at its turning point, and on finishing sets
 * endPhaseAttack and zeroes randomValue so the next frame's default branch clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Enemy_Level3 : MonoBehaviour
{
    private int randomValue;
    
    private bool attackInAction = false;
    
    private bool isJumping = false;
    private bool endPhaseAttack;
    
    private bool phaseSuperAttack;
    
    private float stepSuperAttack;
    
    /// <summary>
    /// Half-width of the x range the enemy moves in, and the turning point of the sweep attacks.
    /// </summary>
    private float maxDistance = 2.85f;
    
    public float speedSuperAttack;
    
    private float minSeparationTime = 0.3f;
    
    private float maxSeparationTime = 0.8f;
    
    public float retreatDistance;
    
    public float speed;
   
    [SerializeField] 
    private Transform player;
    
    public GameObject projectile;
    
    private Transform target;
    
    private Rigidbody rb;
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        StartCoroutine(ShootProjectileBasic());
        
    }
    // Update is called once per frame
    void Update()
    {
        if (attackInAction == false && player != null)
        {
            FollowPlayer();
        }
        

        // Integer Random.Range excludes 20, giving 0 to 19; only 1, 2 and 3 start an attack, so
        // each frame near the centre has a 3 in 20 chance. While an attack runs, the value is
        // kept.
        if (transform.position.x < 0.1 && transform.position.x > -0.1 && attackInAction == false)
        {
            randomValue = Random.Range(0, 20);
        }
        
        
        RandomJump();
        
        SuperAttack(randomValue);
        
    }

    /// <summary>
    /// Snaps z to the player's z plus retreatDistance and walks x toward the player at speed, then
    /// clamps x to ±maxDistance, setting y back to 0.75 when it clamps.
    /// </summary>
    private void FollowPlayer()
    {
        // ReSharper disable once InvertIf
        if (transform.position.z != player.position.z + retreatDistance)
        {
            transform.position = new Vector3(transform.position.x,transform.position.y,
                player.position.z + retreatDistance);
        }
        
        // ReSharper disable once InvertIf
        if (transform.position.x != player.position.x)
        {
            if (transform.position.x - player.position.x > 0)
            {
                transform.position += new Vector3(-1,0,0) * speed * Time.deltaTime;
            }
            else
            {
                transform.position += new Vector3(1, 0, 0) * speed * Time.deltaTime;
            }
        }

            
        if (transform.position.x > maxDistance)
        {
            transform.position = new Vector3(maxDistance,0.75f,transform.position.z);
        }
        if (transform.position.x < -maxDistance)
        {
            transform.position = new Vector3(-maxDistance ,0.75f,transform.position.z);
        }

    }
    
    /// <summary>
    /// Runs for the object's lifetime: waits a random 0.3 to 0.8 seconds, then spawns a projectile
    /// turned 180° about y at the enemy's position.
    /// </summary>
    private IEnumerator ShootProjectileBasic()
    {
        while (true)
        {
            yield return new WaitForSeconds(
                Random.Range(minSeparationTime,maxSeparationTime));
        
            Instantiate(projectile, transform.position,
                Quaternion.Euler(0,180,0));
        }
        // ReSharper disable once IteratorNeverReturns
    }

    /// <summary>
    /// Each frame has a 1 in 50 chance to launch upward at 3.5 units per second when not already
    /// jumping; isJumping clears once y is within 0.01 of the resting height 0.75.
    /// </summary>
    private void RandomJump()
    {
        if (Random.Range(0,50) == 1 && isJumping == false)
        {
            isJumping = true;
            Debug.Log("Jump");
            rb.velocity = Vector3.up * 3.5f;
        }

        if (Mathf.Abs(transform.position.y - 0.75f) < 0.01f)
        {
            isJumping = false;
        }
    }

    /// <summary>
    /// Sweeps right until x passes maxDistance, then left until x drops below -1, where the attack
    /// ends; each step is speedSuperAttack times deltaTime, e.g. 5 × 0.02 = 0.1 units per frame.
    /// </summary>
    private void SuperAttackRight()
    {
        attackInAction = true;
        stepSuperAttack = speedSuperAttack * Time.deltaTime;

        
        
        if (endPhaseAttack == false)
        {
            if (transform.position.x < maxDistance && phaseSuperAttack== false)
            {
                transform.position += new Vector3(1,0,0) * stepSuperAttack;
            }else if(transform.position.x > maxDistance)
            {
                phaseSuperAttack = true;
            }

            if (phaseSuperAttack)
            {
                transform.position += new Vector3(-1, 0, 0) * stepSuperAttack;

                if (transform.position.x < -1)
                {
                    endPhaseAttack = true;
                    attackInAction = false;
                    phaseSuperAttack = false;
                    randomValue = 0;
                }
            }
        }
    }
    /// <summary>
    /// Mirror of SuperAttackRight: sweeps left to -maxDistance, then right until x exceeds 1.
    /// </summary>
    private void SuperAttackLeft()
    {
        attackInAction = true;
        stepSuperAttack = speedSuperAttack * Time.deltaTime;

        
        
        if (endPhaseAttack == false)
        {
            if (transform.position.x > -maxDistance && phaseSuperAttack== false)
            {
                transform.position += new Vector3(-1,0,0) * stepSuperAttack;
            }else if(transform.position.x <= -maxDistance)
            {
                phaseSuperAttack = true;
            }

            if (phaseSuperAttack)
            {
                transform.position += new Vector3(1, 0, 0) * stepSuperAttack;

                if (transform.position.x > 1)
                {
                    endPhaseAttack = true;
                    attackInAction = false;
                    phaseSuperAttack = false;
                    randomValue = 0;
                }
            }
        }
    }

    /// <summary>
    /// Uses a fixed speed of 2 to cross the whole range, left to -2.85 and then right to 2.85; at
    /// 60 frames per second a step is about 0.033 units, so the first leg from x = 0 takes roughly
    /// 85 frames.
    /// </summary>
    private void SuperAttackLarger()
    {
        var superAttackSpeed = 2f;
        
        attackInAction = true;
        stepSuperAttack = superAttackSpeed * Time.deltaTime;
        
        if (endPhaseAttack == false && phaseSuperAttack == false)
        {
            transform.position += new Vector3(-1,0,0) * stepSuperAttack;
            
            if (transform.position.x <= -maxDistance)
            {
                phaseSuperAttack = true;
            }
        }
        if (phaseSuperAttack)
        {
            transform.position += new Vector3(1,0,0) * stepSuperAttack;
            
            if (transform.position.x >= maxDistance)
            {
                endPhaseAttack = true;
                attackInAction = false;
                phaseSuperAttack = false;
                randomValue = 0;
            }
        }
        
    }

    /// <summary>
    /// Values 1 to 3 pick an attack; any other value only clears endPhaseAttack after an attack has
    /// finished, which must happen before the next attack can start its first leg.
    /// </summary>
    private void SuperAttack(int value)
    {
        switch (value)
        {
            case 1:  SuperAttackRight();                                                                     
                break;    
            case 2: SuperAttackLeft();                                                                     
                break;
            case 3: SuperAttackLarger();                                                                     
                break;
            default:
                if (endPhaseAttack) EndOfAttack(endPhaseAttack);
                break;
        }
    }
    void EndOfAttack(bool endPhaseAttackTrue)
    {
        endPhaseAttack = false;
    }
    
    
}
