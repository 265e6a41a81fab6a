/*
 * Drives an enemy character on a NavMesh through three modes: IDLE walks between random patrol
 * points, FOLLOW chases the player, and FALL holds it still after a hard hit. Each frame Update
 * runs Move and Follow on the mode left from the last frame, then re-checks the mode from the
 * player's distance, cupboard and bed hiding, closeness to the player's home and any SecretCam
 * that sees the player. The speed field is the single value fed to the agent and animator, so
 * every change of state also sets it. Timed changes go through Invoke and coroutines that flip the
 * same flags, and every catch ends in a catch animation and GameManager.GameRestart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class Neighbor : MonoBehaviour
{
    Animator anim;
    NavMeshAgent navMesh;
    /// <summary>
    /// Current behaviour. Update, Follow, the collision handler and the invoked callbacks all
    /// overwrite it, so the last write in a frame wins.
    /// </summary>
    public modes neighborMOD;
    /// <summary>
    /// Found in Start. Follow reads the tag of the collider this checker's hit reports to decide
    /// how it updates the chase target.
    /// </summary>
    GroundCheckerRay checkerRay;
    public enum modes {      
        IDLE,        
        FALL,    
        FOLLOW,    
    }
    
    /// <summary>
    /// Move indexes this with randCount, so it needs at least one entry. Random.Range(0, 0) returns
    /// 0, and indexing an empty array throws.
    /// </summary>
    public Transform[] patrolPoint; // random patrol noktaları
    public GameObject player; // Player objesi
    public GameObject homePoint; // Player'ın ev noktası
    
    /// <summary>
    /// Index of the current patrol target in patrolPoint. When there are two or more points,
    /// NewPatrol always replaces it with a different index.
    /// </summary>
    int randCount; // array rand sayısı
    
    Cupboard[] cupboards; // Dolap scriptleri
    Bed[] beds; // Yatak scriptleri
    SecretCam[] secretcams; // gizli kamera scriptleri

    const float RUN_SPEED = 7f;
    const float WALK_SPEED = 2f;
    const float STOP = 0f;
    /// <summary>
    /// Copied to the agent and the animator each frame in Update, and read by NeighborFootStep.
    /// STOP (0) halts both movement and footsteps.
    /// </summary>
    public float speed; // Neighbor navmesh'e gidecek
    float playerDistance; // player ile neighbor'un mesafesi
    float playerHomeDistance; // player ile evinin mesafesi
    /// <summary>
    /// Grows only while chasing with the player more than 30 units away. After 7 seconds it drops
    /// the mode to IDLE and resets.
    /// </summary>
    float timer; // neighbor'un player'ı görmesi ve görememesi arasındaki zaman
    
    [HideInInspector]
    public bool CupboardCatch; // polis dolapta yakalar
    /// <summary>
    /// Latch so that reaching a patrol point starts NewPatrol once. NewPatrol sets it back to true
    /// after choosing the next point.
    /// </summary>
    bool callNewPatrol; // new patrol spokeur enumerator çağır 
    /// <summary>
    /// Set by OnCollisionEnter. While it is true, proximity cannot switch to FOLLOW, and Follow
    /// leaves the speed alone instead of running.
    /// </summary>
    bool hitted; // neighbor objelerle vuruluyorsa true
    /// <summary>
    /// Blocks the proximity switch to FOLLOW once the home branch has fired. The else branch clears
    /// it one frame after STOPFOLLOW sets stoppedFollow.
    /// </summary>
    bool playeratHome; // player home point'e gittiyse true
    bool stoppedFollow; // neighbor player'a ulaştığında yapacağı etkilenebileceği bir aksiyon
    bool bedCatch; // polis yatakta yakalar
    public bool cathed; // neighbor player yakalandı yada değil
    public bool bedCathed; // polis yatakta ararken pozisyonu
    public bool endGame; // neighbor kafayı yemiştir ve öldürür
    /// <summary>
    /// Makes sure GameEnd is scheduled once per catch. CatchOpener sets it back to true.
    /// </summary>
    bool gameRestart; // yakalandığında bir kere calissin
    /// <summary>
    /// Shared latch for the attack, catch and catch2 triggers, so only one of them fires until
    /// CatchOpener sets it again.
    /// </summary>
    bool catchAnim; // yakalanma anim
    /// <summary>
    /// True means the chase sounds may start. Follow clears it when it starts them, and Move sets
    /// it again and stops the chase loop back in IDLE.
    /// </summary>
    bool neighborSounds; // neighbor sesleri
    public bool onGround;
    
    GameManager manager; // GameManager - GameOver / Congrulate

    /// <summary>
    /// Caches scene objects and resets all state to IDLE patrol. Half a second later GetNavMesh
    /// fetches the agent and the SecretCams again and re-enables the sounds.
    /// </summary>
    void Start()
    {
        checkerRay = FindObjectOfType<GroundCheckerRay>();
        onGround = true;
        gameRestart = true;
        manager = FindObjectOfType<GameManager>();
        catchAnim = true;
        neighborSounds = true;
        
        bedCathed = false;
        cupboards = FindObjectsOfType<Cupboard>();
        beds = FindObjectsOfType<Bed>();
        secretcams = FindObjectsOfType<SecretCam>();

        endGame = CupboardCatch = bedCatch = cathed = false; 
        timer = 0;
        // Random starting patrol point.
        randCount = Random.Range(0, patrolPoint.Length);
        anim = GetComponent<Animator>();
        navMesh = GetComponent<NavMeshAgent>();
        navMesh.speed = speed;
        speed = WALK_SPEED;
        callNewPatrol = true;
        hitted = false;
        playeratHome = false;
        stoppedFollow = false;
        neighborMOD = modes.IDLE;

        Invoke("GetNavMesh", 0.5f);
    }
    /// <summary>
    /// Resets the same state as Start for a new round. It re-enables gameRestart and clears cathed
    /// only 4 seconds later, through CatchOpener.
    /// </summary>
    public void Init()
    {
        bedCathed = false;
        cupboards = FindObjectsOfType<Cupboard>();
        beds = FindObjectsOfType<Bed>();
        secretcams = FindObjectsOfType<SecretCam>();

        endGame = CupboardCatch = bedCatch = cathed = false;
        timer = 0;
        randCount = Random.Range(0, patrolPoint.Length);
        anim = GetComponent<Animator>();
        navMesh = GetComponent<NavMeshAgent>();
        navMesh.speed = speed;
        speed = WALK_SPEED;
        callNewPatrol = true;
        hitted = false;
        playeratHome = false;
        stoppedFollow = false;
        neighborMOD = modes.IDLE;

        Invoke("GetNavMesh", 0.5f);
        catchAnim = true;
        Invoke("CatchOpener", 4f);
    }
    void CatchOpener()
    {
        catchAnim = true;
        gameRestart = true;
        cathed = false;        
    }
    void GetNavMesh()
    {
        navMesh = GetComponent<NavMeshAgent>();
        secretcams = FindObjectsOfType<SecretCam>();
        neighborSounds = true;
    }
    void Update()
    {
        // Pushed before any branch below changes speed, so a change made this frame takes effect
        // on the agent next frame.
        navMesh.speed = speed;
        anim.SetFloat("speed", navMesh.speed);
        // Both act on the mode from the previous frame, before the checks below update it.
        Move();
        Follow();
        playerDistance = Vector3.Distance(player.transform.position, this.transform.position); // player ile neighbor arası mesafeyi check ediyoruz
        playerHomeDistance = Vector3.Distance(homePoint.transform.position, player.transform.position); // player ile evi arasındaki mesafe
        // neighbor player'ı görürse agresif hale geçiyor
        if (playerDistance < 10f && !hitted && !playeratHome && !player.GetComponent<FpsRaycast>().playerInside && !cathed && !endGame)
        {
            neighborMOD = modes.FOLLOW;
        }
        // player neighbor'a çok yakınsa ve dolapta veya yatağın altında değilse bitir
        if (playerDistance < 2.7f && neighborMOD == modes.FOLLOW && !cathed && !player.GetComponent<FpsRaycast>().playerInside && !player.GetComponent<FpsRaycast>().playerBedHide)
        {           
            speed = STOP;
            cathed = true;
            endGame = true;
            Invoke("endGameAnim", 0.1f);
        }
        // player kendi evine geldiğinde stop etmek için kullanılır
        if (playerHomeDistance < 23f && !stoppedFollow && !playeratHome & neighborMOD == modes.FOLLOW)
        {
          
            playeratHome = true;
            neighborMOD = modes.IDLE;
            speed = STOP;
            Invoke("STOPFOLLOW", 2f);
        }
        // evin stop etme boolean'larını yeniliyorum
        else if(stoppedFollow)
        {
            stoppedFollow = playeratHome = false;
        }
      

        


        // player dolapta ise bul 
        if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerInside && playerDistance > 10f)
        {
            neighborMOD = modes.IDLE;
            speed = WALK_SPEED;
        }
        else if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerInside && playerDistance < 9f && playerDistance < 4f)
        {
         // player dolapta saklık durumda iken neighbor 4 metreye yaklaştığı takdirde
         // dolaba gidip, dolap açılınca haa lan seni buldum diyecek        
                cathed = true;
                speed = WALK_SPEED;
                // Walks to the wait point of each cupboard whose safe flag is set. If several are
                // set, the last one in the array decides the destination.
                foreach (Cupboard t in cupboards)
                {
                    if (t.safe)
                    {
                        // dolaba bakıyor
                        Vector3 pos = new Vector3(t.transform.position.x, this.transform.position.y, t.transform.position.z);
                        this.transform.LookAt(pos);
                        print("BEN DOĞRU NOKTAYA YÜRÜYORUM");
                        navMesh.destination = t.neighborWaitPoint.position;
                    }
                }
                CupboardCatch = true;
        }
        

        // bed içinde bulur
        // player yatak içinde iken
        if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerBedHide && playerDistance > 11f)
        {
            neighborMOD = modes.IDLE;
            speed = WALK_SPEED;
        }
        else if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerBedHide && playerDistance < 9f)        
        {
            Invoke("cathedOpener", 5f);
            speed = WALK_SPEED;
            foreach (Bed t in beds)
            {
                if (t.hide)
                {
                    bedCathed = true;
                    
                    navMesh.destination = t.neighborWaitPos.position;
                    Vector3 euler = new Vector3(6.6f, -91.05f, -8.83f);
                    transform.rotation = Quaternion.Euler(euler);
                        

                    
                }
            }
            // bedCatch makes sure CatchAnim2 is scheduled once, 3.54 s after the neighbor first
            // reaches this branch.
            if (!bedCatch)
            {
                Invoke("CatchAnim2", 3.54f);
                bedCatch = true;
            }

            

        }
        
        // Runs after every check above, so a camera that sees the player overrides any IDLE set
        // earlier in the same frame.
        foreach (SecretCam t in secretcams)
        {
            if (t.SeePlayer)
            {
                neighborMOD = modes.FOLLOW;
            }
            
        }

        
    }
    void cathedOpener()
    {
        
    }
    /// <summary>
    /// FOLLOW mode'dayken playera don
    /// </summary>
    void Follow()
    {
            if (neighborMOD == modes.FOLLOW && !endGame)
            {
                // On a "floor"-tagged hit, the target is refreshed only while the player's
                // CharacterController is grounded. Otherwise it tracks the player every frame.
                if (checkerRay.hit.collider.tag == "floor")
                {
                    if (player.GetComponent<CharacterController>().isGrounded)
                    {
                        navMesh.destination = player.transform.position;
                    }
                }
                else
                {

                    navMesh.destination = player.transform.position;
                }
                if (!hitted)
                {
                    speed = RUN_SPEED;
                }
                // Starts the breath and chase-loop sounds once per chase. Move sets the flag again
                // when the mode returns to IDLE.
                if (neighborSounds)
                {
                   
                    StartCoroutine(NeighborChaseSounds());
                    StartCoroutine(NeighborSounds());
                    neighborSounds = false;
                }
                // timer is not reset when the player comes back within 30 units, so separate
                // stretches beyond 30 add up until the switch to IDLE.
                if (playerDistance > 30f)
                {
                    timer += Time.deltaTime;
                    if (timer > 7f)
                    {
                        neighborMOD = modes.IDLE;
                        timer = 0f;
                    }
                }
                
            }
    }
    IEnumerator NeighborSounds()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.neighborBreath);

        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// After half a second, puts the looping chase clip on AudioManager's shared audioSource. Move
    /// clears and stops that same source when the mode returns to IDLE.
    /// </summary>
    IEnumerator NeighborChaseSounds()
    {
        yield return new WaitForSeconds(0.5f);

        AudioManager.Instance.audioSource.clip = AudioManager.Instance.chaseSound;
        AudioManager.Instance.audioSource.loop = true;
        AudioManager.Instance.audioSource.Play();
    }
    /// <summary>
    /// IDLE modda evin etrafında don
    /// </summary>

    void Move()
    {
      
        // Keeps the agent aimed at the current patrol point. Within 2 units it stops and starts
        // NewPatrol once.
        if(neighborMOD == modes.IDLE)
        {
            
            navMesh.destination = patrolPoint[randCount].position;
            // First IDLE frame after a chase: stops the chase loop and allows the sounds to start
            // again on the next chase.
            if (!neighborSounds)
            {
                neighborSounds = true;
                AudioManager.Instance.audioSource.clip = null;
                AudioManager.Instance.audioSource.loop = false;
                AudioManager.Instance.audioSource.Stop();
            }
            float patrolDistance = Vector3.Distance(transform.position, patrolPoint[randCount].transform.position);
            if (patrolDistance < 2f && callNewPatrol)
            {
                speed = STOP;
                StartCoroutine(NewPatrol());
                callNewPatrol = false;
            }
        }
       
    }
    /// <summary>
    /// yeni random noktaya devam ycaek
    /// </summary>
    /// <returns></returns>
    IEnumerator NewPatrol()
    {
        // Stands for 3 seconds, then rerolls until a new index comes up. With fewer than two
        // points any roll is accepted. For example, with 4 points and current index 2, a roll of 2
        // loops again and a roll of 0 is taken. The loop has no yield, so it finishes within one
        // frame.
        yield return new WaitForSeconds(3f); 
      while(true)
        {
            int oldRandCount = randCount;
            randCount = Random.Range(0, patrolPoint.Length);           

            if(oldRandCount != randCount || patrolPoint.Length < 2)
            {
                // 20% chance of running to the next point instead of walking.
                if(Random.value < 0.2f)
                {
                    speed = RUN_SPEED;
                }
                else
                {
                    speed = WALK_SPEED;
                }
                callNewPatrol = true;
                break;
            }
        }       
    }
    void STOPFOLLOW()
    {
        neighborMOD = modes.IDLE;
        speed = WALK_SPEED;        
        // Drops any other pending STOPFOLLOW calls left from repeated home triggers.
        CancelInvoke("STOPFOLLOW");
        stoppedFollow = true;
    }
    void OnCollisionEnter(Collision other)
    {
        // Only thrown Obj items count. Obj charges its force at 500 per second from 0 after a
        // throw, so passing 1200 takes about 2.4 s of holding Throw.
        Obj throwobj = other.gameObject.GetComponent<Obj>();
        if (throwobj != null && throwobj.throwded)
        {
            float throwForce = throwobj.throwForceSAVED;
            if (throwForce > 1200f)
            {
                print(throwForce);
                anim.SetTrigger("hitfall");
                speed = STOP;
                // Knocked down: holds in FALL at zero speed until WakeAnim, 3 s later.
                neighborMOD = modes.FALL;
                hitted = true;
                AudioManager.Instance.PlaySound(AudioManager.Instance.neighborFallHit);
                Invoke("WakeAnim", 3f);
            }
            else
            {
                speed = WALK_SPEED;
                anim.SetTrigger("hit");
                hitted = true;
                
                AudioManager.Instance.PlaySound(AudioManager.Instance.neighborHit);
                // A light hit keeps the neighbor walking, and Hit forces FOLLOW 1.3 s later
                // whatever the distance.
                Invoke("Hit", 1.3f);
            }
        }
    }
    /// <summary>
    /// neighbor hitlendigindenformu düzeltiyor
    /// </summary>
    void Hit()
    {
        neighborMOD = modes.FOLLOW;
        hitted = false;
    }
    /// <summary>
    /// uykudan uyanma animi
    /// </summary>
    void WakeAnim()
    {
        anim.SetTrigger("wake");
        speed = RUN_SPEED;
        hitted = false;
        // Wakes running. It goes back to patrol only if the player is more than 25 units away, and
        // otherwise chases.
        if(playerDistance > 25f)
        {
            neighborMOD = modes.IDLE;
        }
        else
        {
            neighborMOD = modes.FOLLOW;
        }
    }
    /// <summary>
    /// Yakalandiginda olen anim
    /// </summary>

    public void CatchAnim()
    {
        // Fires the catch trigger once per round and schedules GameEnd after 1 s. Both stay
        // latched until CatchOpener or Start sets them again.
        if (catchAnim)
        {
           
            anim.SetTrigger("catch");
            if (gameRestart)
            {
                
                Invoke("GameEnd", 1f);
                gameRestart = false;
            }
            catchAnim = false;
        }
    }
    public void CatchAnim2()
    {
        if (catchAnim)
        {
            anim.SetTrigger("catch2");
            if (gameRestart)
            {
                
                Invoke("GameEnd", 1f);
                gameRestart = false;
            }
            catchAnim = false;
        }

    }
    void GameEnd()
    {
        // The coroutine runs on the GameManager, so it keeps going even if this component's
        // coroutines stop.
        manager.StartCoroutine(manager.GameRestart());
    }
    public void IdleAnim()
    {
        anim.SetTrigger("idle");
    }
    void endGameAnim()
    {
        if (catchAnim)
        {
            anim.SetTrigger("attack");
            catchAnim = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Any trigger not tagged "ground" sets onGround false. The else-if test is just the
        // complement.
        if (other.transform.tag == "ground")
        {
            onGround = true;
        }
        else if (other.transform.tag != "ground")
        {
            onGround = false;
        }
    }
}
