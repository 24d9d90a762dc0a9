/*
 * Holds the worm's run state as reactive properties that other code can observe: size, hunger,
 * health, acceleration and combo. Start works out the health cap and hunger growth from the
 * Persistence upgrade levels, wires analog input to SnakeView, starts the hunger loop and begins
 * the egg hatch. Walking stays off until EggHatch. Eats arrive through Eat and damage through
 * GetHit, and Dead stops the loop and notifies the face and the menu.
 */
using UnityEngine;
using System.Collections;
using UniRx;

namespace CacingBesarAlaska
{
    public class Snake : MonoBehaviour
    {
        public IntReactiveProperty size = new IntReactiveProperty(4);
        public FloatReactiveProperty hungry = new FloatReactiveProperty(1f);
        public IntReactiveProperty health = new IntReactiveProperty(100);
        public FloatReactiveProperty acceleration = new FloatReactiveProperty(20f);

        public SnakeView snakeView;
        public EggView eggView;

        /// <summary>
        /// Counts hunger ticks. On every 41st tick the drain rate goes up.
        /// </summary>
        private int hungryAccCounter = 0;
        /// <summary>
        /// Counts eats since the last size gain.
        /// </summary>
        private int sizeCounter = 0;
        private Coroutine hungryCor;
        /// <summary>
        /// False until the egg hatches and false again after death. It gates the analog input.
        /// </summary>
        private bool isAbleWalk;
        /// <summary>
        /// Set while the hit animation runs, which blocks any more damage.
        /// </summary>
        public bool isHit = false;
        public bool isDead = false;
        public bool isSpeed = false;
        public bool isInvincible = false;

        public int healthMax = 100;
        /// <summary>
        /// Per-type pickup counters. Start allocates six slots, and eaten tanks add to slot 3.
        /// </summary>
        public int[] item;

        /// <summary>
        /// The hunger drained on each .1 s tick. It grows over time and goes back to .01 whenever
        /// hunger runs out.
        /// </summary>
        private float hungryAcc = .01f;
        private float hungryAccAcc = .01f;
        private int sizeCounterLimit = 4;


        public IntReactiveProperty combo = new IntReactiveProperty(0);

        private static Snake instance;
        public static Snake Instance
        {
            get
            {
                if(!instance)
                {
                    instance = FindObjectOfType<Snake>();
                }

                return instance;
            }
        }


        void Start()
        {
            // Works out to 100 + 25·level². Level 2 gives 200 and level 5 gives 725.
            healthMax = (int)(100 + 50f * Persistence.health.Value * Persistence.health.Value / 2f);
            // Each hungry upgrade level slows the growth of the drain. Level 7 gives .003 instead
            // of .01.
            hungryAccAcc = .01f - .001f * Persistence.hungry.Value;

            health.Value = healthMax;

            item = new int[6];


            // Both subscriptions end when this object is disabled.
            Analog.Instance.analogX
            .TakeUntilDisable(gameObject)
            .Subscribe(analogX =>
            {
                if(isAbleWalk)
                {
                    snakeView.MoveX(analogX);
                }
            });

            Analog.Instance.analogY
            .TakeUntilDisable(gameObject)
            .Subscribe(analogY =>
            {
                if(isAbleWalk)
                {
                    snakeView.MoveY(analogY);
                }
            });


            // The check keeps only one hunger loop running.
            if(hungryCor == null)
            {
                hungryCor = StartCoroutine(HungryCor());
            }

            eggView.BeginHatch();
        }


        public void EggHatch()
        {
            snakeView.EggHatch();
            isAbleWalk = true;
        }


        public void Eat(Transform fish, string type)
        {
            if(!isDead)
            {
                // A Fish spreads two blood effects and a King Jellyfish eight. Other types spread
                // none but still count as eats.
                if(type == "Fish")
                {
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                }
                else if(type == "King Jellyfish")
                {
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                    Blood.Instance.bloodSpread(fish);
                }


                sizeCounter++;
                // Every fourth eat raises size by one. Eats 1 to 3 only count up, and the fourth
                // resets the counter and takes size from 4 to 5.
                if(sizeCounter >= sizeCounterLimit)
                {
                    sizeCounter = 0;
                    size.Value++;
                }

                // Each eat refills .3 of hunger, capped at 1. For example, .85 becomes 1.
                hungry.Value += .3f;
                if(hungry.Value > 1)
                {
                    hungry.Value = 1;
                }

                combo.Value++;
            }
        }

        public void AddItemCount(int type)
        {
            // type must be 0 to 5, and Start must already have allocated item.
            item[type] += 1;
        }


        /// <summary>
        /// Runs one tick, then starts a new copy of itself after .1 s and stores it in hungryCor,
        /// so Dead can stop the current one.
        /// </summary>
        IEnumerator HungryCor()
        {
            hungryAccCounter++;
            // The counter passes 40 on the 41st tick. At hungry level 0 the drain goes from .01 to
            // .02 after about 4.1 s.
            if(hungryAccCounter > 40)
            {
                hungryAccCounter = 0;
                hungryAcc += hungryAccAcc;
            }

            hungry.Value -= hungryAcc;

            // When hunger runs out it refills to 1, costs 15 health and resets the drain to .01.
            // The tick counter keeps its value.
            if(hungry.Value < 0)
            {

                if(!isDead)
                {
                    hungry.Value = 1;

                    GetHit(15);

                    // The sound and the screen effect are skipped while invincible, because GetHit
                    // ignores the damage then.
                    if(!isInvincible)
                    {
                        AudioManager.Instance.PlaySfx("Punch");
                        GameMenuManager.Instance.HungryEffect();
                    }
                }
                else
                {
                    hungry.Value = 0;
                }

                hungryAcc = .01f;
            }


            yield return new WaitForSeconds(.1f);

            if(!isDead)
            {
                hungryCor = StartCoroutine(HungryCor());
            }
        }


        public void GetHit(int damage)
        {
            // Damage lands only outside the hit cooldown, while alive and while not invincible.
            // The cooldown ends when SnakeView.GetHitCor calls back.
            if(!isHit && !isDead && !isInvincible)
            {
                isHit = true;

                health.Value -= damage;

                // Dead runs only when health goes below zero. The value is then held at zero.
                if(health.Value < 0)
                {
                    health.Value = 0;
                    Dead();
                }

                StartCoroutine(snakeView.GetHitCor(() =>
                {
                    isHit = false;
                }));
            }
        }

        // 0 = health
        // 1 = speed
        // 2 = invincible
        public void GetExtraItem(int type)
        {
            AudioManager.Instance.PlaySfx("Get Extra Item");

            if(type == 0)
            {
                // Restores two thirds of healthMax, truncated, then caps at healthMax. With
                // healthMax 200 that is +133.
                health.Value += (int)(healthMax * 2f / 3);
                if(health.Value > healthMax)
                {
                    health.Value = healthMax;
                }
            }
            else if(type == 1)
            {
                StartCoroutine(snakeView.GetSpeedExtraItem());
            }
            else if(type == 2)
            {
                StartCoroutine(InvincibleCor());
            }
        }


        /// <summary>
        /// Makes the worm invincible for 15 s with its alpha halved, then restores full alpha.
        /// </summary>
        IEnumerator InvincibleCor()
        {
            isInvincible = true;
            snakeView.ChangeAlpha(.5f, .5f, 1);

            yield return new WaitForSeconds(15);

            snakeView.ChangeAlpha(1, 1, 1);
            isInvincible = false;
        }


        public void Dead()
        {
            // Stopping the loop first keeps hunger from being changed after death.
            StopCoroutine(hungryCor);
            isDead = true;
            isAbleWalk = false;
            hungry.Value = 0;

            CacingFaceView.Instance.Dead();
            GameMenuManager.Instance.ShowDeadMenu();
        }
    }
}
