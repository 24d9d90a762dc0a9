/*
 * One pooled fish that walks sideways, turns at random, flees from the worm and can be eaten. Init
 * picks one of nine fish kinds, and that number indexes the parallel tables below. Movement runs
 * through UpdateManager.OnUpdate while the fish is enabled, and TurningCor keeps changing
 * direction. FishPrefabScared calls Run when the worm comes near. Eaten handles the bite and then
 * hides the fish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CacingBesarAlaska
{
    public class FishPrefab : MonoBehaviour
    {

        public GameObject balloon;
        public TextMesh balloonTxt;

        private float speed;

        /// <summary>
        /// Speech lines, one of which is chosen at random when the balloon is shown in Run.
        /// </summary>
        private string[] balloonTexts = new string[] { "WEH TOLONGIN\nKETUPAT SAMBEL", "HADOH INI PEMERINTAH\nKERJANYA APAAN SIH", "YA ALLAAH HAMBA\nBELOM NIKAH TOLOONG" , "KABOOR JEMURAN\nBELOM DIANGKAT", "TOLOONG ADA CACING\nKAYA DI FILM SEPONGBOB", "TOLONG BANG\nEMANG LAGI SYANTIK", "WANJIR KENTANG\nGORENG TERBANG", "MAKAN DAGING ANJING\nDENGAN SAYUR KOL", "BAAANG!! MASA NI\nHARI GUA MATI" , "GUA DIJADIIN UMPAN\nSAMA YANG BIKIN GAME"};

        private int fishNumber;
        private string state = "walk";
        private float turn = 1;

        /// <summary>
        /// Each table below has nine entries and is indexed by fishNumber - 1. Kind 5 and kind 7
        /// cannot run, kind 7 starts 3 units higher, and kinds 8 and 9 explode, have a wider
        /// trigger and give a stronger earthquake.
        /// </summary>
        private int totalFish = 9;
        private bool[] runable = { true, true, true, true, false, true, false, true, true };
        private bool[] walkOnly = { true, true, true, true, true, true, false, true, true };
        private float[] sizeTrigger = { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 1.2f, 1.2f };
        private bool[] exploded = { false, false, false, false, false, false, false, true, true };
        private float[] earthquakeAmount = { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.5f, 0.5f };
        private int[] itemType = { 0, 0, 0, 0, 0, 0, 2, 1, 1 };
        private int[] gender = { 0, 0, 0, 1, 0, 0, 0, 0, 1 };

        private Animator animator;
        private Transform cacing;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            cacing = CacingFaceView.Instance.transform;
        }

        public void Init(float pointX, float limit)
        {
            balloon.SetActive(false);

            // The integer range is 1 to totalFish inclusive, because the upper bound is excluded;
            // this is why every lookup subtracts 1.
            fishNumber = Random.Range(1, totalFish + 1);

            float fishSize = Random.Range(0.3f, 0.4f);
            transform.localPosition = new Vector3(transform.localPosition.x, fishSize, fishSize);

            // (limit / 2) - limit equals -limit / 2, so x falls within pointX ± limit/2. For
            // example, limit 20 gives pointX - 10 to pointX + 10.
            transform.position = new Vector3(pointX + Random.Range((limit / 2) - limit, (limit / 2)), walkOnly[fishNumber - 1] ? transform.position.y : transform.position.y + 3f, transform.position.z);

            GetComponent<BoxCollider>().size = new Vector3(sizeTrigger[fishNumber - 1], 0.6f, 50);

            // Passing false allows a 50% flip, so a new fish starts facing either way.
            Turning(false);
            state = "walk";
            animator.Play("Fish" + fishNumber + "Walk");

            StartCoroutine(TurningCor());
        }

        private void OnEnable()
        {
            UpdateManager.OnUpdate += UpdateFunc;
        }

        private void OnDisable()
        {
            UpdateManager.OnUpdate -= UpdateFunc;
        }

        private void UpdateFunc()
        {
            // speed is applied on every update and tripled while running. A fish moving at 0.02
            // per update moves 0.06 when running.
            transform.Translate(state == "walk" ? speed : speed * 3, 0, 0);

            if(Mathf.Abs(transform.position.x - cacing.position.x) > 30)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// randomTurn true skips the coin flip, because Run has already flipped turn itself. Scale
        /// x = -turn mirrors the sprite to match the direction.
        /// </summary>
        void Turning(bool randomTurn = false)
        {
            if(!randomTurn)
            {
                if(Random.Range(0, 2) == 0)
                {
                    turn *= -1;
                }
            }

            transform.localScale = new Vector3(turn * -1f, 1, 1);
            // Giving the balloon the same sign as the parent cancels the parent's mirroring, so
            // the text never appears reversed.
            balloon.transform.localScale = new Vector3(Mathf.Abs(balloon.transform.localScale.x) * transform.localScale.x, balloon.transform.localScale.y, balloon.transform.localScale.z);

            // Speed magnitude is between 0.6/50 = 0.012 and 1/50 = 0.02, and its sign follows
            // turn.
            speed = (Random.Range(0.6f, 1f) * turn / 50f);
        }

        /// <summary>
        /// Schedules itself again every 3 to 7 seconds. The chain stops when the object is
        /// deactivated, and Init starts a fresh one.
        /// </summary>
        IEnumerator TurningCor()
        {
            yield return new WaitForSeconds(Random.Range(3f, 7f));

            Turning();

            StartCoroutine(TurningCor());
        }

        /// <summary>
        /// Returns the earthquake strength for the caller. Deactivating the fish also removes its
        /// update handler and stops TurningCor.
        /// </summary>
        public float Eaten()
        {
            if(exploded[fishNumber - 1])
            {
                Explosion.Instance.Explode(transform.position.x);
                AudioManager.Instance.PlaySfx("Explosion Hit");
            }else
            {
                AudioManager.Instance.PlaySfx("Bite");
            }

            Snake.Instance.AddItemCount(itemType[fishNumber - 1]);

            gameObject.SetActive(false);

            return earthquakeAmount[fishNumber - 1];
        }

        /// <summary>
        /// Runs only once, from walk to run, and only for kinds whose runable entry is true.
        /// </summary>
        public void Run()
        {
            if(state == "walk" && runable[fishNumber - 1])
            {
                state = "run";
                animator.Play("Fish" + fishNumber + "Run");

                // There is a 1 in 5 chance of a scream, and gender chooses which one.
                if (Random.Range(0, 5) == 0)
                {
                    if (gender[fishNumber - 1] == 0)
                    {
                        AudioManager.Instance.PlaySfx("Scream Man");
                    }
                    else
                    {
                        AudioManager.Instance.PlaySfx("Scream Woman");
                    }
                }

                // If the worm lies on the side that turn points to, turn is flipped. For example,
                // a worm at x 2 and a fish at x 5 with turn -1 becomes turn 1.
                if ((cacing.position.x < transform.position.x && turn == -1) || (cacing.position.x > transform.position.x && turn == 1))
                {
                    turn *= -1;
                    Turning(true);
                }


                // There is a separate 1 in 5 chance to show the balloon, mirrored so that it reads
                // correctly.
                if (Random.Range(0, 5) == 0)
                {
                    balloon.SetActive(true);
                    balloon.transform.localScale = new Vector3(Mathf.Abs(balloon.transform.localScale.x) * transform.localScale.x, balloon.transform.localScale.y, balloon.transform.localScale.z);
                    balloonTxt.text = balloonTexts[Random.Range(0, balloonTexts.Length)];
                }

            }
        }
    }
}
