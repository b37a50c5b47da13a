/*
 * Gives each ball its crash behaviour. When it hits an object tagged enemy, it plays the explosion
 * sound and reports the crash. It moves the shared particle object named ExposionPart to the ball,
 * tints it by the ball's tag and plays it. Then it removes the ball from BallController's list and
 * destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using Scripts.DraraRex;

namespace Scripts.Controler_CS
{
    public class BallDetails : MonoBehaviour
    {
        [Header("Particles")]
        [SerializeField]
        private GameObject ballbroken;

        void Start()
        {
            // Replaces any inspector value with the scene object found by name, so all balls share
            // one particle system.
            ballbroken = GameObject.Find("ExposionPart");
        }

        void Update()
        {
            
        }

        public void Ball_burst(string name)
        {
            var main = ballbroken.GetComponent<ParticleSystem>().main;
            // A tag outside these six keeps the colour from the previous burst.
            switch (name)
            {
                case "redball" :
                    main.startColor = Color.red;
                    break;
                case "greenball":
                    main.startColor = Color.green;
                    break;
                case "blueball":
                    main.startColor = Color.blue;
                    break;
                case "yellowball":
                    main.startColor = Color.yellow;
                    break;
                case "cyanball":
                    main.startColor = Color.cyan;
                    break;
                case "pinkball":
                    main.startColor= Color.magenta;
                    break;
            }

            if (this.gameObject != null)
            {
                ballbroken.GetComponent<ParticleSystem>().Play();
                Destroy(this.gameObject);
            }
        }

        private void OnCollisionEnter2D(Collision2D col)
        {
            if (col.transform.tag.Equals("enemy"))
            {
                AudioManager.Instance.Explotion_Play();
                ScoreManagerWinLose.Instance.Ball_Crashed();
                print("my name:" + this.tag);
                ballbroken.GetComponent<Transform>().position = this.transform.position;
                // Taken out of ballsInGame before destruction so the pause lists only track live
                // balls.
                BallController.Instance.ballsInGame.Remove(this.gameObject);
                Ball_burst(this.tag);
            }
           
        }
    }
}
