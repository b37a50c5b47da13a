/*
 * Scores balls that land in a bucket. A ball whose tag matches the bucket's adds its value and one
 * catch. Any other tag subtracts its value and one catch, and every colliding object is destroyed.
 * After five net catches the count resets and Buget_controller swaps this bucket for the spare.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scripts.Controler_CS
{
    public class Bugket_CS : MonoBehaviour
    {
        /// <summary>
        /// Points shown in the floating text for each tag. Any object that reaches the bucket must
        /// carry one of these tags, or the dictionary lookup throws.
        /// </summary>
        private Dictionary<string, int> ball_value;

        /// <summary>
        /// Filled in the constructor, so the table exists as soon as the component is created.
        /// </summary>
        public Bugket_CS()
        {
            ball_value = new Dictionary<string, int>();
            ball_value.Add("redball", 50);
            ball_value.Add("greenball", 40);
            ball_value.Add("blueball", 30);
            ball_value.Add("yellowball", 20);
            ball_value.Add("pinkball", 10);
            ball_value.Add("cyanball", 60);
            ball_value.Add("GoldCoin", 5);
        }

        [SerializeField] 
        private ParticleSystem capture_ball;
    
        [SerializeField]
        private int ball_count;
        [SerializeField] 
        private GameObject txtOBJ;

        [SerializeField] 
        private TextMesh count_show;
        private void OnCollisionEnter2D(Collision2D col)
        {
            if (this.tag.Equals(col.transform.tag))
            {
                AudioManager.Instance.Coin_Collection_Play();
                
                DraraRex.ScoreManagerWinLose.Instance.scoreUpdate(col.collider.tag);
                txtOBJ.GetComponent<TxtAni>().Text_Animation("+" + ball_value[col.collider.tag]);
                
                ball_count++;
                Destroy(col.gameObject);
                Ball_count_show(ball_count);
                capture_ball.Play();
                // The count is shown as 5/5 before being reset to 0 for the next round and the
                // bucket swap.
                if (ball_count >= 5)
                {
                    ball_count = 0;
                    Buget_controller.Instance.Ball_filled_Buget_Change(this.gameObject);
                }
            }
            else
            {
                print("Wrong Packing");
                AudioManager.Instance.wrong_collection_Play();
                DraraRex.ScoreManagerWinLose.Instance.scoreUpdate_nagative(col.collider.tag);
                txtOBJ.GetComponent<TxtAni>().Text_Animation("-" + ball_value[col.collider.tag]);
                
                ball_count--;
                // The count never drops below zero, so a wrong ball in an empty bucket leaves 0/5.
                if (ball_count < 0)
                {
                    ball_count = 0;
                }
                Ball_count_show(ball_count);
                Destroy(col.gameObject);
            }
        }

        public void Ball_count_show(int no_of_ball)
        {
            count_show.text = no_of_ball + "/5";
        }
    }
}
