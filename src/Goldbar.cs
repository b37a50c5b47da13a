/*
 * Animates a coin by cycling its sprites. Once a ball with any of the six colour tags touches it,
 * the coin glides each physics step toward the ui_coin position. On arrival it plays the collect
 * sound, scores a GoldCoin and destroys itself.
 */
using UnityEngine;

public class Goldbar : MonoBehaviour
{
    private int sprite_index = 0;
    public Sprite [] coin_sprites;
    private bool move_now = false;
    public Transform ui_coin;
    private Vector2 ui_coin_pos;
    void  Start()
    {
        // The target is read once, so later moves of ui_coin are not followed.
        ui_coin_pos = ui_coin.position;
        print("Hello:"+ui_coin_pos);
    }
    private float start_Time=1;
    private void FixedUpdate()
    {
        start_Time-=Time.deltaTime;
        // The timer resets to 0.95 or 1 with equal odds, so a frame lasts about 0.05 or 0.1
        // seconds of fixed steps.
        if (start_Time < 0.9)
        {
            GetComponent<SpriteRenderer>().sprite = coin_sprites[sprite_index];
            sprite_index++;
            // Frames 0 to 9 are used, so coin_sprites needs at least ten sprites.
            if (sprite_index > 9)
            {
                sprite_index = 0;
            }
            start_Time = Random.Range(1,3)==1? 0.95f:1;
        }

        if (move_now == true)
        {
            // Covers 10 percent of the remaining gap each fixed step and finishes once within 0.2
            // units.
            transform.position=Vector2.Lerp(transform.position, ui_coin_pos,0.1f);
            if (Vector2.Distance(transform.position, ui_coin_pos) < .2f)
            {
                Scripts.DraraRex.ScoreManagerWinLose.Instance.Play_coin_collect();
                Scripts.DraraRex.ScoreManagerWinLose.Instance.scoreUpdate("GoldCoin");
                move_now = false;
                Destroy(this.gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("redball") || col.tag.Equals("greenball")||col.tag.Equals("yellowball")||col.tag.Equals("blueball")||col.tag.Equals("cyanball")||col.tag.Equals("pinkball"))
        {   move_now = true;
        }
    }
}
