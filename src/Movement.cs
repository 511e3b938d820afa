/*
 * Drives the player. It handles input, movement modes, scoring, shield, pickups and death. Update
 * picks one of three motion modes from the dashing and boom flags. Three coroutines started in
 * Start run for the object's lifetime and clear those flags or handle death after fixed delays.
 * Other scripts read its public state: Movecamera and PlatformGen read boom, DoISpawn reads
 * whendoIspawn, and Object2 reads gameStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



    public class Movement : MonoBehaviour
    {
        public AudioSource flap;
        /// <summary>
        /// Facing sign, set to -1 or 1 by Left and Right. It is used as the x scale and the dash
        /// direction.
        /// </summary>
        public float x;
        /// <summary>
        /// Walk input: -1, 0 or 1. Release sets it to 0, which stops walking but keeps the facing.
        /// </summary>
        public float y;
        public float y2;
        public float speed;

        public float bonusscore;

        public int score;
        public AudioSource deathsound;
        public AudioSource dashsound;
        public AudioSource scoresound;
        public GameObject Startpos;
        public GameObject Rocket;
        public GameObject shield;

        public GameObject startext;
        public bool gameStart;
        public bool speedygonzales;
        public Text scoret;
        public float jumpf;
        public float shieldval;
        /// <summary>
        /// Height held fixed for the length of a dash.
        /// </summary>
        float savedY;
        /// <summary>
        /// Countdown shared with DoISpawn, which decrements and resets it.
        /// </summary>
        public int whendoIspawn;
        public bool dashing;
        public bool alive;
        /// <summary>
        /// Rocket mode. It is set by touching a "Rocket" and cleared by BoomX after 3 s.
        /// </summary>
        public bool boom;

        /// <summary>
        /// The farthest whole-unit distance reached from Startpos. It only ever grows, so walking
        /// back never lowers the score.
        /// </summary>
        public float potato;

        void Start()
        {
            whendoIspawn = 0;
            alive = true;
            gameStart = false;
            StartCoroutine(Dashes());
            StartCoroutine(DeathX());
            StartCoroutine(BoomX());
            shieldval = 0;
        }

        void Update()
        {
            if (shieldval == 1)
            {
                shield.SetActive(true);
            }
            else
            {
                shield.SetActive(false);
            }

            // The score is distance plus pickups. For example, 42 units plus two coins (10) gives
            // 52.
            score = (int)potato + (int)bonusscore;

            if (alive)
            {
                if (potato < (int)Vector3.Distance(transform.position, Startpos.transform.position))
                {
                    potato = (int)Vector3.Distance(transform.position, Startpos.transform.position);
                }

                // The high score is saved as the score rises, while alive. This means DeathX's
                // check sees the two values equal when this run set the record.
                if (PlayerPrefs.GetInt("Highscore") < score)
                {
                    PlayerPrefs.SetInt("Highscore", score);
                }



                scoret.text = string.Empty + score;

                if (gameStart && speedygonzales == false)
                {
                    transform.localScale = new Vector3(x, 1, 1);

                    if (!dashing && !boom)
                    {
                        // Normal mode turns the collider back on each frame, which undoes the
                        // toggle made when the rocket was picked up.
                        gameObject.GetComponent<CapsuleCollider2D>().enabled = true;
                        Rocket.SetActive(false);
                        transform.Translate(Vector3.right * y * Time.deltaTime * speed);
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;

                    }
                    else if (dashing && !boom)
                    {
                        y2 = transform.localScale.x;
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                        // Gravity is off and y is pinned to savedY, so the dash is flat. It moves
                        // at 3 × speed in the facing direction x, even with no key held.
                        transform.position = new Vector3(transform.position.x, savedY, transform.position.z);
                        transform.Translate(Vector3.right * 1 * 3 * Time.deltaTime * speed * x);
                    }
                    else if (!dashing && boom)
                    {
                        y2 = transform.localScale.x;
                        Rocket.SetActive(true);
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                        // In rocket mode, height is fixed at 0.5 and the player moves right at 5 ×
                        // speed, the rate Movecamera matches.
                        transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);
                        transform.Translate(Vector3.right * 1 * 5 * Time.deltaTime * speed);
                    }



                }

                if (Input.GetMouseButtonDown(0) && gameStart == false)
                {
                    startext.SetActive(false);
                    gameStart = true;


                }
                if (gameStart)
                {
                    Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 54, 0.03f);
                }



                if (Input.GetKeyDown(KeyCode.Space)) { Jump(); }
                if (Input.GetKeyDown(KeyCode.A)) { Left(); }
                if (Input.GetKeyDown(KeyCode.D)) { Right(); }
                if (Input.GetKeyDown(KeyCode.Space)) { Jump(); }
                if (Input.GetKeyUp(KeyCode.A)) { Release(); }
                if (Input.GetKeyUp(KeyCode.D)) { Release(); }
            }

            else
            {
                // Once dead, the sprite is flipped upside down by a -1 y scale.
                transform.localScale = new Vector3(x, -1, 1);
            }
        }

        public void AnimD()
        {
            gameObject.GetComponent<Animator>().SetBool("Normal", false);
            gameObject.GetComponent<Animator>().SetBool("Dash", true);
        }

        public void AnimN()
        {
            gameObject.GetComponent<Animator>().SetBool("Normal", true);
            gameObject.GetComponent<Animator>().SetBool("Dash", false);
        }

        public void Left() { if (alive) { x = -1; y = -1; } }
        public void Right() { if (alive) { x = 1; y = 1; } }
        public void Release() { if (alive) { y = 0; } }

        /// <summary>
        /// Only starts a dash when none is running. Dashes clears it 0.2 s later and restores the
        /// normal animation.
        /// </summary>
        public void Dash()
        {
            if (!dashing)
            {

                dashing = true;
                dashsound.Play();
                savedY = gameObject.transform.position.y;
                AnimD();
            }
        }

        public void Jump()
        {
            if (alive)
            {
                // Replaces the vertical velocity with jumpf instead of adding to it, so every jump
                // reaches the same height whatever the current fall speed. Horizontal velocity is
                // kept.
                this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x, jumpf);
                flap.Play();
            }
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            // An enemy hit uses up the shield if there is one. Without a shield, gravity is
            // restored so the body falls, and DeathX takes over.
            if (col.gameObject.name == "Enemy" && shieldval == 0)
            {
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
                alive = false;
            }
            else if (col.gameObject.name == "Enemy" && shieldval == 1)
            {
                shieldval = 0;
            }

            if (col.gameObject.name == "Coin")
            {
                bonusscore += 5;
                scoresound.Play();
            }

            if(col.gameObject.name == "Shield")
            {
                shieldval = 1;
            }

            if(col.gameObject.name == "Rocket")
            {
                // A rocket pickup ends any dash, since the mode branches in Update require exactly
                // one of the two flags.
                dashing = false;
                boom = true;
                gameObject.GetComponent<CapsuleCollider2D>().enabled = !gameObject.GetComponent<CapsuleCollider2D>().enabled;
            }

        }

        IEnumerator Dashes()
        {
            while (true)
            {
                if (dashing == true)
                {
                    yield return new WaitForSeconds(0.2f);
                    dashing = false;
                    AnimN();
                }
                yield return null;
            }
        }

        IEnumerator DeathX()
        {
            while (true)
            {
                if (alive == false)
                {
                    gameObject.GetComponent<Animator>().SetBool("Normal", false);
                    gameObject.GetComponent<Animator>().SetBool("Dash", false);
                    gameObject.GetComponent<Animator>().SetBool("Dead", true);
                    deathsound.Play();
                    // Reports to the leaderboard only if this score is at least the stored high
                    // score.
                    if (PlayerPrefs.GetInt("Highscore") <= score)
                    {
                        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
                        {

                        });
                    }
                    // The 2 s wait lets the death animation and sound play before the end scene
                    // loads.
                    yield return new WaitForSeconds(2f);
                    SceneManager.LoadScene("Engame");
                    gameObject.GetComponent<CapsuleCollider2D>().enabled = !gameObject.GetComponent<CapsuleCollider2D>().enabled;

                }

                yield return null;
            }
        }

        IEnumerator BoomX()
        {
            while (true)
            {
                if (boom == true)
                {
                    // Rocket mode lasts 3 s. The jump then gives the player upward velocity as
                    // gravity returns.
                    yield return new WaitForSeconds(3f);
                    boom = false;
                    Jump();
                }
                yield return null;
            }
        }

    }
