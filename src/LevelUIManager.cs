/*
 * Builds a horizontal level picker and snaps it to the card nearest the centre. Start creates
 * howManyLevels cards one screen width apart, named Level1 to LevelN, and measures the gap between
 * the first two. Each frame, Update measures every card's offset from centertocompare. Cards that
 * drift more than half the content width away jump by the full row length, which makes the row
 * wrap around. The panel then eases toward the nearest card unless a drag is in progress. Until
 * the first drag, the saved current_Level index takes the place of the nearest card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelUIManager : MonoBehaviour {
    public int howManyLevels;
    public GameObject Content_Obj, levelPrefabs;
    public float ui_distance, total_level_content;
    public List<Transform> btn;
    public List<float> myCardDis;
    GameObject level_card;
    [Header ("ScrollSnap Properties")]
    public RectTransform panel;
    public RectTransform centertocompare;
    float[] distance;
    public float[] DistRepostion;
    bool dragging = false;
    int bttnDistance;
    int minButtonNum;
    int bttnLength;

    //my Amount
    [Header ("MyAmount")]
    public Text mydoller_txt;
    public float mydis = 38f;
    bool currentpos_status;
    void Awake () {
        // Card spacing is the screen width in pixels.
        ui_distance = Screen.width;
        // Level1 is always unlocked; LevelUISetUP treats a level as unlocked when "unlock" plus
        // its name holds the name itself.
        PlayerPrefs.SetString ("unlockLevel1", "Level1");
    }
    // Use this for initialization
    void Start () {
        currentpos_status = true;

        mydoller_txt.text = "" + Scripts.StoreAndRetrive.SetGetStore.total_score;
        mydis = 38f;

        // For example, 5 levels on a screen 1080 wide give 5400.
        total_level_content = howManyLevels * ui_distance;

        Content_Obj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (total_level_content, Screen.width);

        // j starts at 1 so card names match the "Level"+j keys used for unlocking and scores.
        for (int j = 1; j <= howManyLevels; j++) {
            level_card = Instantiate (levelPrefabs, new Vector3 ((j) * ui_distance, 0, 0), Quaternion.identity);
            level_card.GetComponent<RectTransform> ().parent = Content_Obj.GetComponent<RectTransform> ();
            level_card.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
            level_card.transform.GetChild (1).GetComponent<Text> ().text = "level " + j;
            level_card.name = "Level" + j;
            btn.Add (level_card.transform);
            // With a width of 1080, the values are -38, -1118, -2198 and so on.
            myCardDis.Add (-mydis);
            mydis += ui_distance;
        }

        foreach (Transform item in btn) {
            item.position = new Vector3 (item.position.x, Screen.width - 100, 0f);
        }

        bttnLength = btn.Count;
        distance = new float[bttnLength];
        DistRepostion = new float[bttnLength];

        // Reads btn[1], so at least two levels are required. The row-wrap jump in Update is built
        // from this spacing.
        bttnDistance = (int) Mathf.Abs (btn[1].GetComponent<RectTransform> ().anchoredPosition.x - btn[0].GetComponent<RectTransform> ().anchoredPosition.x);
        Debug.Log (bttnDistance);
    }

    // Update is called once per frame
    void Update () {
        for (int i = 0; i < btn.Count; i++) {
            //Fining Distance
            DistRepostion[i] = centertocompare.GetComponent<RectTransform> ().position.x - btn[i].GetComponent<RectTransform> ().position.x;
            distance[i] = Mathf.Abs (DistRepostion[i]);

            //Swapping
            if (DistRepostion[i] > (total_level_content / 2)) {

                float cur_x = btn[i].GetComponent<RectTransform> ().anchoredPosition.x;
                float cur_y = btn[i].GetComponent<RectTransform> ().anchoredPosition.y;

                Vector2 newAnchoredPos = new Vector2 (cur_x + (bttnLength * bttnDistance), cur_y);
                btn[i].GetComponent<RectTransform> ().anchoredPosition = newAnchoredPos;
            }
            if (DistRepostion[i] < -(total_level_content / 2)) {

                float cur_x = btn[i].GetComponent<RectTransform> ().anchoredPosition.x;
                float cur_y = btn[i].GetComponent<RectTransform> ().anchoredPosition.y;

                Vector2 newAnchoredPos = new Vector2 (cur_x - (bttnLength * bttnDistance), cur_y);
                btn[i].GetComponent<RectTransform> ().anchoredPosition = newAnchoredPos;
            }
        }

        // On a tie, the loop below keeps the last matching index.
        float minDistance = Mathf.Min (distance); // get the min distance

        for (int a = 0; a < btn.Count; a++) {
            if (minDistance == distance[a]) {
                minButtonNum = a;
            }
        }
        //current posotion set
        if (currentpos_status) {
            if (dragging) {
                currentpos_status = false;
            }

            minButtonNum = PlayerPrefs.GetInt ("current_Level");
        }

        if (!dragging) {
            // The card's x is negated so the panel's offset brings that card to the centre.
            LerpToBtn (-btn[minButtonNum].GetComponent<RectTransform> ().anchoredPosition.x);
        }

    }
    void LerpToBtn (float position) {
        // Each frame covers a share of the remaining gap, roughly 8% at 60 frames per second, so
        // the motion slows as it nears the target.
        float newX = Mathf.Lerp (panel.anchoredPosition.x, position, Time.deltaTime * 5f);
        Vector2 newPosition = new Vector2 (newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

    public void StartDraging () {
        // A drag that starts within a second of the last one's release keeps the snap waiting.
        StopAllCoroutines ();
        dragging = true;
    }

    public void EndDragging () {
        // dragging stays true for one second after release, so snapping waits that long.
        StartCoroutine (delayFalse ());
    }

    // after 1 sec dragging ends
    IEnumerator delayFalse () {
        yield return new WaitForSeconds (1);
        dragging = false;
    }

}
