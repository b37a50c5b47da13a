using UnityEngine;

public class Buget_move : MonoBehaviour
{
    bool move_now;
    public Vector2 to_pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (move_now == true)
        {
            // Moves 30% of the remaining gap each frame, easing in without ever stopping exactly;
            // move_now stays true.
            transform.position = Vector2.Lerp(transform.position, to_pos, 0.3f);
        }
    }

    public void move_start(GameObject to_obj)
    {
        move_now = true;
        to_pos = to_obj.GetComponent<Transform>().position;
        print(" to_pos:" + to_pos);
    }
 }
