/*
 * Keeps the buckets in a list: the first four sit at the buget_pos slots and the fifth is the
 * spare. At start they slide into place one by one. When a bucket fills, it swaps with the spare,
 * and BallController's prefab list is reordered the same way so prefab i stays paired with bucket
 * i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buget_controller : MonoBehaviour
{
    public static Buget_controller bc_ins = null;

    public static Buget_controller Instance
    {
        get { return bc_ins; }
    }

    public List<GameObject> buget_pos;
    public List<GameObject> bugets;
    public GameObject buget_from_pos;

    void Awake()
    {
        // The last instance to wake replaces the static reference.
        bc_ins = this;
    }

    private void Start()
    {
        StartCoroutine("buget_arrange"); 
    }

    IEnumerator buget_arrange()
    {
        // Moves buckets 3 down to 0, half a second apart.
        for (int i = 3; i >= 0; i--)
        {

            bugets[i].GetComponent<Buget_move>().move_start(buget_pos[i]);
            yield return new WaitForSeconds(0.5f);
            print("ball move:" + i);
        }
    }

    public void Ball_filled_Buget_Change(GameObject filled_obj)
    {
        int pos_index = bugets.IndexOf(filled_obj);
        print(filled_obj.name + "Index no :" + pos_index);
        BallController.Instance.Ball_change_now(pos_index);
        // Buckets [A,B,C,D,E] with B filled become [A,E,C,D,B]: E slides into slot 1 and B returns
        // to buget_from_pos. filled_obj must be in the list, since an index of -1 fails.
        bugets[pos_index] = bugets[4];
        bugets.RemoveAt(4);
        filled_obj.GetComponent<Buget_move>().move_start(buget_from_pos);
        bugets[pos_index].GetComponent<Buget_move>().move_start(buget_pos[pos_index]);
        bugets.Add(filled_obj);
    }
   
}
