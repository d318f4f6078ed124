/*
 * Drives a boss that idles, picks a random attack, winds it up for a fixed time, and then plays
 * the attack out over many frames, with a one-time minion wave at half health. Each AILogic call
 * maps CurrentState to the animator and advances the pause-then-prepare cycle in StartAction. It
 * then ticks whichever movement routine a flag has switched on: SwiftStrikeTimer for the dive,
 * SlashingOut for the screen-crossing dash, or SpawningMinion for the wave. Attack methods only
 * set flags and targets, and the per-frame routines do the motion and hand control back by
 * restoring gravity, facing and an idle state. A counter during a dash cancels the skill, and the
 * static bossAmount counts living bosses so the last one enrages and the scene changes after all
 * have died.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boss_Forest : Boss
{
    /// <summary>
    /// Seconds of idle before the next attack is chosen. After each attack it is replaced by a
    /// random 3 to 5 s, and it is held at 0.4 s while the last boss is enraged.
    /// </summary>
    public float StartActionDuration = 1f;
    /// <summary>
    /// Units per second for the dive and for the rise and drop around the minion wave. It is raised
    /// to 35 when enraged.
    /// </summary>
    private float SwiftStrikeSpeed = 20f;
    /// <summary>
    /// Seconds the boss holds at the end of a dive before it returns to idle.
    /// </summary>
    private float PostAtkDuration = 0.3f;
    /// <summary>
    /// SlashingOut sets this every frame, to 3 or to 2 for the fly-shoot variant, before reading
    /// it.
    /// </summary>
    private int SlashOutAmount = 3;
    private float SlashOutSpeed = 20f;
    /// <summary>
    /// Minions in the wave, one per second from a random screen edge.
    /// </summary>
    private int AmountOfSpawn = 4;
    /// <summary>
    /// Seconds from the moment the wave is chosen until the boss drops back in.
    /// </summary>
    private float SpawnDuration = 10f;

    /// <summary>
    /// Attack picked by RandomAction and called once its wind-up ends.
    /// </summary>
    Action TheAction;
    private float StartActionTimer;

    Transform Player_Trans;

    public GameObject[] Spikes;
    public GameObject Roar;

    /// <summary>
    /// FlipBoss keeps this in step with the sign of localScale.x, and the slash dash reads it as
    /// its direction of travel.
    /// </summary>
    bool facingLeft = true;

    Vector2 StartPos;
    Vector2 EndPos;


    /// <summary>
    /// Player position captured when the dive starts. The dive aims 2 units above it, so a player
    /// who moves away is not followed.
    /// </summary>
    Vector3 SSTargetPosition;
    GameObject[] Platform;
    bool SkillSwiftStrike;
    float PostAtkTimer;
    /// <summary>
    /// Screen-edge passes made so far in the current slash dash.
    /// </summary>
    int CurSlashOutAmount;
    /// <summary>
    /// Gravity scale at start, restored after every zero-gravity move.
    /// </summary>
    float BossGravity;
    bool SlashOut;


    bool StartSpawn;
    public GameObject Minion;
    float SpawnTimer;
    /// <summary>
    /// Limits the minion wave to once per boss: the first action picked at or below half health.
    /// </summary>
    bool StartSpawnOnce;

    bool FlyShoot;
    bool StartShoot;
    public GameObject ShootProjectile;

    /// <summary>
    /// These values are sent to the Animator's State integer, so their numbers must match its
    /// transitions.
    /// </summary>
    private enum BossState
    {
        NormalIdle = 1,
        PreSideSlash = 2,
        SideSlash = 3,
        PreDoubleSlash = 4,
        SlashOut = 5,
        AngryIdle = 6,
        Countered = 7,
        SpawnLeaving = 8,
        SpawnEntering = 9,
        Dead = 10
    };

    /// <summary>
    /// SlashOut is shown with the SideSlash value, and the spawn and Dead states are never sent to
    /// the animator.
    /// </summary>
    BossState CurrentState;

    Animator Anim;

    /// <summary>
    /// PrepTimer counts the wind-up between choosing an attack and running it, and Preparing is
    /// true while it runs.
    /// </summary>
    private float PrepTimer;
    public float PrepDuration = 2f;
    bool Preparing = false;

    SpriteRenderer TheRenderer;

    BlinkingEffect_Enemy BlinkScript;

    /// <summary>
    /// Cleared during the dive and the slash dash so that FacePlayer does not flip the boss
    /// mid-move.
    /// </summary>
    bool CheckForFacing = true;

    GameObject DamageCollider;

    private float startBossTimer;
    private float startBossDuration = 2f;

    /// <summary>
    /// Bounds for the random idle pause set after each attack.
    /// </summary>
    private float MaxAtkTime = 5f;
    private float MinAtkTime = 3f;

    Color bossColour;

    public string sceneName;

    public GameObject Transition;
    private float loadSceneTimer;
    private float loadSceneDuration = 3f;

    /// <summary>
    /// Static, so every Boss_Forest shares it and loading a scene does not reset it. It starts at 2
    /// and each death takes one off.
    /// </summary>
    static int bossAmount = 2;


    protected override void Start()
    {
        base.Start();

        TheRenderer = GetComponent<SpriteRenderer>();
        BlinkScript = GetComponent<BlinkingEffect_Enemy>();
        // Child 0 is the damage collider: counters switch its box collider on, and Enemy_Invul is
        // re-added to it afterwards.
        DamageCollider = transform.GetChild(0).gameObject;

        Anim = GetComponent<Animator>();
        Player_Trans = GameObject.Find("Player").transform;
        CurrentState = BossState.NormalIdle;

        // Cached so every zero-gravity move can restore the original scale.
        BossGravity = rb.gravityScale;
        // Platforms are gathered once here, and each one must carry a BoxCollider2D because the
        // dive toggles collision with it.
        Platform = GameObject.FindGameObjectsWithTag("Platform");

        bossColour = this.gameObject.GetComponent<SpriteRenderer>().color;
        // Set after base.Start, so these values override anything it assigned: 10 health and one
        // life.
        MaxHealth = 10f;
        Health = MaxHealth;
        Life = 1;
    }

    protected override bool Init()
    {
        // Counts up on each call and reports ready once startBossDuration (2 s) has passed.
        startBossTimer += Time.deltaTime;

        if (startBossTimer >= startBossDuration)
        {
            return true;
        }

        return false;
    }

    protected override void AILogic()
    {
        // Order matters: StartAction may set a random pause, and Difficulty, which runs after it,
        // overwrites that pause with 0.4 s when enraged.
        AnimChanger();
        StartAction();
        Difficulty();

        // Once every boss is dead, waits loadSceneDuration (3 s), then adds the transition overlay
        // and loads sceneName.
        if (bossAmount <= 0)
        {
            loadSceneTimer += Time.deltaTime;

            if (loadSceneTimer >= loadSceneDuration)
            {
                LoadTransitionOut();
                SceneManager.LoadScene(sceneName);
            }
        }

        // The pause only grows in an idle state. Once it passes StartActionDuration it stays above
        // the threshold through the wind-up, because the chosen Pre state stops it from growing
        // until StartAction resets it.
        if (CurrentState == BossState.NormalIdle || CurrentState == BossState.AngryIdle)
            StartActionTimer += Time.deltaTime;

        // Facing, life refill and both dash routines pause while the boss is countered, dead or
        // running the minion wave.
        if (IsCountered == false && dead == false)
        {
            if (StartSpawn == false)
            {
                FacePlayer();
                CheckHealthStatus();
                SwiftStrikeTimer();
                SlashingOut();
            } 
        }

        // Runs from the moment the wave is chosen, so SpawnTimer also counts the 2 s wind-up
        // before DoubleSlash.
        if (StartSpawn == true)
        {
            SpawningMinion();
        }

        CounteredInteraction();
    }

    protected override float PlayDeathAnim()
    {
        // Clears any running skill first, so platform collisions and dash flags are restored
        // before the colliders are removed.
        ResetSkill();
        dead = true;
        bossAmount--;
        CurrentState = BossState.Dead;
        // Removes the box colliders on children 0 and 1, and CounteredInteraction checks for the
        // missing one.
        Destroy(transform.GetChild(0).GetComponent<BoxCollider2D>());
        Destroy(transform.GetChild(1).GetComponent<BoxCollider2D>());
        Roar.SetActive(false);
        Anim.Play("Die");
        return 3f;
    }

    private void AnimChanger()
    {
        if (CurrentState == BossState.NormalIdle)
        {
            Anim.SetInteger("State", (int)BossState.NormalIdle);

            // Every return to idle at or below half health becomes the angry idle: with MaxHealth
            // 10, at Health 5 or less.
            if (Health <= MaxHealth / 2)
            {
                CurrentState = BossState.AngryIdle;
                Anim.SetInteger("State", (int)BossState.AngryIdle);
            }
       
        }
        else if (CurrentState == BossState.SideSlash || CurrentState == BossState.SlashOut)
        {
            // The slash dash uses the side-slash animation.
            Anim.SetInteger("State", (int)BossState.SideSlash);
        }
        else if (CurrentState == BossState.PreSideSlash)
        {
            Anim.SetInteger("State", (int)BossState.PreSideSlash);
        }
        else if (CurrentState == BossState.PreDoubleSlash)
        {
            Anim.SetInteger("State", (int)BossState.PreDoubleSlash);
        }
        else if (CurrentState == BossState.Countered)
        {
            Anim.SetInteger("State", (int)BossState.Countered);
        }
    }

    void CheckHealthStatus()
    {
        // Only with a spare life (Life 2 or more) does emptied health refill and a life get spent.
        if (Health <= 0f && Life >= 2)
        {
            
            Health = MaxHealth;
            Life--;
        }
    }

    private void RandomAction()
    {
        // Integer Range excludes the upper bound, so this yields 1 to 4 with equal odds: 1 dive, 2
        // spike rain, 3 slash dash, 4 slash dash with shots.
        int RandomAction = UnityEngine.Random.Range(1, 5);

        if (Health <= MaxHealth / 2)
        {
            if (StartSpawnOnce == false)
            {
                StartSpawn = true;
                StartSpawnOnce = true;
            }
        }

        // While the wave is pending the pick is forced to 5, which runs the spike rain and then
        // starts the wave.
        if (StartSpawn == true)
        {
            RandomAction = 5;
        }

        switch (RandomAction)
        {
            case 1:
                TheAction = this.SwiftStrike;
                CurrentState = BossState.PreSideSlash;
                break;
            case 2:
            case 5:
                TheAction = this.DoubleSlash;
                CurrentState = BossState.PreDoubleSlash;
                // The roar shows through the wind-up, and DoubleSlash hides it again.
                Roar.SetActive(true);
                Sound_Bank.PlayMusic(bossSound[0]);
                Roar.GetComponent<Animator>().Play("Roar");
                break;
            case 3:
            case 4:
                if (RandomAction == 4)
                    FlyShoot = true;

                TheAction = this.SlashOutOfCam;
                CurrentState = BossState.PreSideSlash;
                break;
            default:
                break;
        }
    }

    private void StartAction()
    {
        if (IsCountered == false && StartActionTimer >= StartActionDuration)
        {
            // The attack is chosen only on the first frame of the wind-up, and later frames just
            // advance PrepTimer.
            if (Preparing == false)
            {
                RandomAction();
            }

            PrepTimer += Time.deltaTime;
            Preparing = true;

            if (PrepTimer >= PrepDuration)
            {
                // A boss that died during the wind-up skips the attack but still resets the cycle.
                if (dead == false)
                    TheAction();

                Preparing = false;
                StartActionTimer = 0;
                // Float Range, so the next pause is anywhere from 3 to 5 s.
                StartActionDuration = UnityEngine.Random.Range(MinAtkTime, MaxAtkTime);
                PrepTimer = 0;
            }
        }
    }

    private void Difficulty()
    {
        // On the last life with no health left, the enraged tint returns to the original colour.
        if (Life <= 1 && Health <= 0f)
        {
            TheRenderer.color = bossColour;
        }

        // Enrage applies only to the boss left standing, on its last life: a red tint, dash and
        // dive speed 35 instead of 20, and a 0.4 s idle pause.
        if (bossAmount == 1)
        {
            if (Life <= 1 && Health > 0)
            {
                TheRenderer.color = new Color(1f, 0.56f, 0.56f);
                SwiftStrikeSpeed = 35f;
                SlashOutSpeed = 35f;
                StartActionDuration = 0.4f;
            }
        }
    }

    private void FacePlayer()
    {
        if (CheckForFacing == true)
        {
            // A player at exactly the boss's x counts as being on the right.
            if (Player_Trans.position.x >= transform.position.x)
            {
                if (facingLeft == true)
                {
                    FlipBoss();
                }
            }

            else if (Player_Trans.position.x < transform.position.x)
            {
                if (facingLeft == false)
                {
                    FlipBoss();
                }
            }
        }
    }

    private void FlipBoss()
    {
        facingLeft = !facingLeft;

        Vector2 Scale = gameObject.transform.localScale;
        // Mirroring through the scale also flips the child colliders and effects along with the
        // sprite.
        Scale.x *= -1f;
        transform.localScale = Scale;
    }

    private void SwiftStrikeTimer()
    {
        if (SkillSwiftStrike == true)
        {
            CheckForFacing = false;
            rb.gravityScale = 0;
            // Aims 2 units above the captured player position.
            Vector3 target = new Vector3(SSTargetPosition.x, SSTargetPosition.y + 2f, SSTargetPosition.z);
            transform.position = Vector3.MoveTowards(transform.position, target, SwiftStrikeSpeed * Time.deltaTime);            

            // The exact comparison works because MoveTowards returns the target itself once it is
            // within one step.
            if (transform.position == target)
            {
                // Leaving SideSlash on arrival closes the counter window, which only accepts
                // SideSlash and SlashOut.
                CurrentState = BossState.PreSideSlash;
                // PostAtkTimer only grows while the boss sits on the target, so the hold lasts
                // PostAtkDuration (0.3 s) there.
                PostAtkTimer += Time.deltaTime;
                rb.gravityScale = BossGravity;

                if (PostAtkTimer >= PostAtkDuration)
                {
                    // Platform collisions return only after the hold, so the boss does not catch
                    // on a platform it is diving through.
                    foreach (GameObject PlatformObj in Platform)
                    {
                        Physics2D.IgnoreCollision(PlatformObj.GetComponent<BoxCollider2D>(), GetComponent<CircleCollider2D>(), false);
                    }

                    SkillSwiftStrike = false;
                    PostAtkTimer = 0;
                    CurrentState = BossState.NormalIdle;
                    CheckForFacing = true;
                }
            }


        }
    }
    private void SwiftStrike()
    {
        CurrentState = BossState.SideSlash;
        SSTargetPosition = Player_Trans.position;

        foreach (GameObject PlatformObj in Platform)
        {
            // Ignoring platform collisions lets the dive pass through any platform between the
            // boss and the player. SwiftStrikeTimer or ResetSkill turns them back on.
            Physics2D.IgnoreCollision(PlatformObj.GetComponent<BoxCollider2D>(), GetComponent<CircleCollider2D>());
        }

        SkillSwiftStrike = true;
    }

    private void DoubleSlash()
    {
        Roar.SetActive(false);
        rb.velocity = Vector2.zero;

        // Eight spikes across the view: X runs from 0.22 to 1.06 in steps of 0.12, giving viewport
        // x 0.07, 0.19 up to 0.91. Each spike starts at a random height from 1.5 to 1.8, above the
        // top edge.
        float X = 0.1f;

        for (int i = 0; i < 8; i++)
        {
            X += 0.12f;

            // Picks from the first three entries, so Spikes needs at least three.
            int SpikeType = UnityEngine.Random.Range(0, 3);
            float Y = UnityEngine.Random.Range(0f, 0.3f);

            Vector2 SpawnSpike = Bosscam.ViewportToWorldPoint(new Vector2(-0.15f + X, 1.5f + Y));
            Instantiate(Spikes[SpikeType], SpawnSpike, Quaternion.identity);
        }

        CurrentState = BossState.NormalIdle;

        // With the wave pending, spawning starts and the boss rises off screen instead of idling.
        if (StartSpawn == true)
        {
            SpawnMinion();
            CurrentState = BossState.SpawnLeaving;
        }
    }

    private void SlashOutOfCam()
    {
        // Only sets the flags; SlashingOut does the movement on later frames.
        CheckForFacing = false;
        SlashOut = true;
        rb.gravityScale = 0;

        if (FlyShoot == true)
            StartShoot = true;
    }

    private void SlashingOut()
    {
        if (SlashOut == true)
        {
            CurrentState = BossState.SlashOut;

            // Viewport heights of the two lanes the boss re-enters on. The fly-shoot variant uses
            // a 0.875 lane for every pass and makes 2 passes instead of 3.
            float BottomPosition = 0.265f;
            float TopPosition = 0.575f;
            SlashOutAmount = 3;

            if (FlyShoot == true)
            {
                TopPosition = 0.875f;
                SlashOutAmount = 2;
            }               

            Vector2 CamPosition = Vector2.zero;

            if (facingLeft == true)
            {
                // Moving left, the boss counts a pass once it is past viewport x -0.1. It then
                // reappears at x -0.1 on a random lane and flips, so the next pass sweeps
                // rightward across the screen.
                rb.velocity = new Vector2(-SlashOutSpeed, 0);

                if (TrackTarget(transform) == TargetPosition.OutSide_Left)
                {
                    // 1 or 2, for the top or bottom lane.
                    int RandPos = UnityEngine.Random.Range(1, 3);

                    if (RandPos == 1)
                    {
                        CamPosition = Bosscam.ViewportToWorldPoint(new Vector2(-0.1f, TopPosition));
                    }
                    if (RandPos == 2)
                    {
                        CamPosition = Bosscam.ViewportToWorldPoint(new Vector2(-0.1f, BottomPosition));
                    }

                    // The fly-shoot variant always replaces the random lane with the top lane.
                    if (FlyShoot == true)
                    {
                        CamPosition = Bosscam.ViewportToWorldPoint(new Vector2(-0.1f, TopPosition));
                    }

                    transform.position = CamPosition;
                    FlipBoss();
                    CurSlashOutAmount++;
                }
            }

            else
            {
                // The mirror case: past x 1.1 the boss reappears at x 1.2 and turns to sweep left.
                // A left-facing boss only checks the left edge, so x 1.2 does not trigger another
                // pass.
                rb.velocity = new Vector2(SlashOutSpeed, 0);

                
                if (TrackTarget(transform) == TargetPosition.Outside_Right)
                {
                    int RandPos = UnityEngine.Random.Range(1, 3);

                    if (RandPos == 1)
                    {
                        CamPosition = Bosscam.ViewportToWorldPoint(new Vector2(1.2f, TopPosition));
                    }
                    
                    if (RandPos == 2)
                    {
                        CamPosition = Bosscam.ViewportToWorldPoint(new Vector2(1.2f, BottomPosition));
                    }

                    if (FlyShoot == true)
                    {
                        CamPosition = Bosscam.ViewportToWorldPoint(new Vector2(1.2f, TopPosition));
                    }
                

                    transform.position = CamPosition;
                    FlipBoss();
                    CurSlashOutAmount++;
                }
            }

            if (FlyShoot == true)
            {
                // 0.87 sits just below the 0.875 lane, so the volley starts on the first pass
                // along it, and StartShoot limits it to one volley per dash.
                if (Bosscam.WorldToViewportPoint(transform.position).y >= 0.87f)
                {
                    if (StartShoot == true)
                    {
                        StartCoroutine(WaitFlyShoot());
                        StartShoot = false;
                    }

                    
                }
            }

            // After the last pass the dash leads straight into a dive at the player instead of a
            // return to idle.
            if (CurSlashOutAmount == SlashOutAmount)
            {
                SlashOut = false;
                rb.gravityScale = BossGravity;
                rb.velocity = new Vector2(0, 0);
                CurSlashOutAmount = 0;
                CheckForFacing = true;
                SwiftStrike();
                FlyShoot = false;
            }
        }
    }

    private void SpawnMinion()
    {
        StartCoroutine(WaitToSpawnMinion());
    }

    IEnumerator WaitToSpawnMinion()
    {
        int randomLeftRight = 1;
        int CurrentSpawn = 0;

        // One minion per second at viewport height 0.2, from just off the left (-0.1) or right
        // (1.1) edge at random. The four spawn at 0, 1, 2 and 3 s.
        while (CurrentSpawn < AmountOfSpawn)
        {
            randomLeftRight = UnityEngine.Random.Range(1, 3);

            if (randomLeftRight == 1)
            {
                Vector2 SpawnPos = Bosscam.ViewportToWorldPoint(new Vector2(-0.1f, 0.2f));
                Instantiate(Minion, SpawnPos, Quaternion.identity);
            }
            else
            {
                Vector2 SpawnPos = Bosscam.ViewportToWorldPoint(new Vector2(1.1f, 0.2f));
                Instantiate(Minion, SpawnPos, Quaternion.identity);
            }

            yield return new WaitForSeconds(1f);
            CurrentSpawn++;
        }
    }

    private void SpawningMinion()
    {
        // While leaving, the boss rises straight up toward viewport height 1.2, above the top
        // edge, with gravity off.
        if (CurrentState == BossState.SpawnLeaving)
        {
            Vector2 CamPosition = Bosscam.WorldToViewportPoint(transform.position);
            Vector2 target = Bosscam.ViewportToWorldPoint(new Vector2(CamPosition.x, 1.2f));
            rb.gravityScale = 0;
            transform.position = Vector3.MoveTowards(transform.position, target, SwiftStrikeSpeed * Time.deltaTime);
        }

        SpawnTimer += Time.deltaTime;

        // After SpawnDuration (10 s), gravity returns and one step is taken toward viewport height
        // 0.1. The wave then ends and the next idle pause begins.
        if (SpawnTimer >= SpawnDuration)
        {
            
            Vector2 CamPosition = Bosscam.WorldToViewportPoint(transform.position);
            Vector2 target = Bosscam.ViewportToWorldPoint(new Vector2(CamPosition.x, 0.1f));



            rb.gravityScale = BossGravity;
            transform.position = Vector3.MoveTowards(transform.position, target, SwiftStrikeSpeed * Time.deltaTime);



            StartSpawn = false;
            CurrentState = BossState.NormalIdle;
        }
    }
    IEnumerator WaitFlyShoot()
    {
        // Six shots 0.35 s apart, each fired from the boss's position at that moment, so they
        // trail along its path across the top lane.
        for (int i = 0; i < 6; i++)
        {
            Instantiate(ShootProjectile, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.35f);
        }        
    }

    protected override void Countered()
    {
        // Only a dash can be countered: SideSlash while the dive travels, and SlashOut during the
        // screen-crossing dash.
        if (CurrentState == BossState.SideSlash || CurrentState == BossState.SlashOut)
        {
            Sound_Bank.PlayMusic(bossSound[3]);
            ResetSkill();
            IsCountered = true;
            // Enemy_Invul is removed and blinking stopped, with the sprite forced visible, until
            // CounteredInteraction restores them.
            Destroy(GetComponentInChildren<Enemy_Invul>());
            BlinkScript.enabled = false;
            GetComponent<SpriteRenderer>().enabled = true;
            CurrentState = BossState.Countered;
            rb.gravityScale = BossGravity;
            Vector3 CamDistance = Cam.WorldToViewportPoint(transform.position);
            rb.velocity = new Vector2(0f, 0f);


            // Knock-back applies only when the boss is in the middle half of the view (viewport x
            // 0.25 to 0.75): 10 sideways toward where the player's scale faces, and 15 up. Near an
            // edge the boss just stops.
            if (CamDistance.x >= 0.25f && CamDistance.x <= 0.75f)
            {
                if (PlayerGameObj.transform.localScale.x < 0f)
                {
                    rb.velocity = new Vector2(-10f, 15f);
                }
                else
                {
                    rb.velocity = new Vector2(10f, 15f);
                }
            }
        }        
    }

    protected override void CounteredInteraction()
    {
        if (IsCountered == true)
        {
            // The null check covers a collider already destroyed by PlayDeathAnim.
            if (DamageCollider.GetComponent<BoxCollider2D>() != null)
                DamageCollider.GetComponent<BoxCollider2D>().enabled = true;

            CounterTimer += Time.deltaTime;

            // After CounterDuration the boss returns to idle with Enemy_Invul and blinking
            // restored.
            if (CounterTimer >= CounterDuration)
            {
                CurrentState = BossState.NormalIdle;
                CounterTimer = 0;
                IsCountered = false;
                DamageCollider.AddComponent<Enemy_Invul>();
                BlinkScript.enabled = true;
                CheckForFacing = true;
                
            }
        }
    }

    /// <summary>
    /// Cancels every skill in progress and the current wind-up, and restarts the idle pause from 0.
    /// </summary>
    private void ResetSkill()
    {
        // A dash cut short gets its platform collisions back here, as its own end would do.
        foreach (GameObject PlatformObj in Platform)
        {
            Physics2D.IgnoreCollision(PlatformObj.GetComponent<BoxCollider2D>(), GetComponent<CircleCollider2D>(), false);
        }

        SkillSwiftStrike = false;
        FlyShoot = false;
        StartActionTimer = 0;
        PostAtkTimer = 0;
        CurSlashOutAmount = 0;
        SlashOut = false;
        PrepTimer = 0;
        Preparing = false;
    }

    /// <summary>
    /// Sorts the target's viewport position into a 3 by 2 grid, with columns split at 0.33 and 0.67
    /// and rows at 0.4, or into the off-screen bands past -0.1 and 1.1. Anything else, such as x
    /// between 1 and 1.1 or y outside 0 to 1, is None.
    /// </summary>
    private TargetPosition TrackTarget(Transform Target)
    {
        Vector3 CamPosition = Cam.WorldToViewportPoint(Target.position);

        float midHeight = 0.4f;

        //Check if boss is in the bottom left position of the screen.
        if (CamPosition.x >= 0 && CamPosition.x < 0.33f &&
           CamPosition.y >= 0 && CamPosition.y < midHeight)
        {
            //Position bottom left.
            return TargetPosition.Bottom_Left;
        }

        //Check if boss is in the bottom mid position of the screen.
        else if (CamPosition.x >= 0.33f && CamPosition.x < 0.67f &&
                CamPosition.y >= 0 && CamPosition.y < midHeight)
        {
            //Position bottom mid.
            return TargetPosition.Bottom_Middle;
        }

        //Check if boss is in the bottom right position of the screen.
        else if (CamPosition.x >= 0.67f && CamPosition.x < 1f &&
                CamPosition.y >= 0 && CamPosition.y < midHeight)
        {
            //Position bottom right.
            return TargetPosition.Bottom_Right;
        }

        //Check if boss is in the top left position of the screen.
        else if (CamPosition.x >= 0 && CamPosition.x < 0.33f &&
                CamPosition.y >= midHeight && CamPosition.y < 1)
        {
            //Position top left.
            return TargetPosition.Top_Left;
        }

        //Check if boss is in the top mid position of the screen.
        else if (CamPosition.x >= 0.33f && CamPosition.x < 0.67f &&
                CamPosition.y >= midHeight && CamPosition.y < 1)
        {
            //Position top mid.
            return TargetPosition.Top_Middle;
        }

        //Check if boss is in the top right position of the screen.
        else if (CamPosition.x >= 0.67f && CamPosition.x < 1 &&
                CamPosition.y >= midHeight && CamPosition.y < 1)
        {
            //Position top right.
            return TargetPosition.Top_Right;
        }

        else if (CamPosition.x < -0.1f)
        {
            return TargetPosition.OutSide_Left;
        }

        else if (CamPosition.x > 1.1f)
        {
            return TargetPosition.Outside_Right;
        }

        return TargetPosition.None;
    }
    private enum TargetPosition
    {
        Top_Left,
        Top_Middle,
        Top_Right,
        Bottom_Left,
        Bottom_Middle,
        Bottom_Right,
        OutSide_Left,
        Outside_Right,
        None
    }

    private void LoadTransitionOut()
    {
        // Parents the transition under the boss and zeroes its offsets at unit scale, so its edges
        // sit on its anchors.
        GameObject LoadScene = Instantiate(Transition);
        LoadScene.transform.SetParent(gameObject.transform);
        LoadScene.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        LoadScene.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        LoadScene.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }
}
