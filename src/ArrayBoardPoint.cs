/*
 * Builds a level's board once, in Start. It tints the background with a random light colour and
 * reads the level block from a text asset into a 6x6 character grid. It then places one prefab per
 * non-empty cell in a grid measured from board_pos, tilting needle children at random and
 * scattering a limited number of coins. The block is picked by the current level name from
 * Scripts.StoreAndRetrive.SetGetStore, or by the tutorial markers when tutorial_bool is set.
 */
using System.IO;
using UnityEngine;

public class ArrayBoardPoint : MonoBehaviour
{
   [Header("Coins Config")]
   
    public GameObject BoardCoin;

    /// <summary>
    /// Coins still to place; each coin placed lowers it, so it caps the coins on the board.
    /// </summary>
    public int howmanycoin=0;

    private int RandomValue;
    

    [Header("Board Config")]
    
    public GameObject[] board_object;
    public GameObject board_pos;
    public int col, row;
    public float c_dis, r_dis, distance;
    public SpriteRenderer my_background;
    /// <summary>
    /// Holds one character per cell, indexed [row, column]. Level lines must be at most six
    /// characters, blocks at most six lines, and row and col at most 6.
    /// </summary>
    string[,] myboard_value = new string [6,6];
    [Header("Leve Text Reader")]
    public TextAsset myLevelTxt;
    StringReader TXTLines;
    string line;
    bool Read_status = false;
    int line_count=0;
    char[] line_char;
    private byte[] color_rgb=new byte[5];
    [Header("Tutorial")]
    public bool tutorial_bool=false;
    void Start()
    {
        // Integer Random.Range excludes the maximum, so each channel starts between 141 and 254,
        // which gives a light colour.
        color_rgb[0] = (byte)Random.Range(141, 255);
        color_rgb[1] = (byte)Random.Range(141, 255);
        color_rgb[2] = (byte)Random.Range(141, 255);
        
        // When no channel is at full brightness, one channel picked at random is raised to 255.
        if (color_rgb[0] != 255 && color_rgb[1] != 255 && color_rgb[2] != 255)
        {
            color_rgb[Random.Range(0, 3)] = 255;
        }
        
        my_background.color= new Color32(color_rgb[0], color_rgb[1], color_rgb[2], 255);
        TXTLines = new StringReader (myLevelTxt.text) ;
        
        while ((line = TXTLines.ReadLine()) != null)
        {

            if (tutorial_bool == false)
            {
                // The End marker is tested before copying, so the End line itself never enters the
                // grid.
                if (line.Equals("End " + Scripts.StoreAndRetrive.SetGetStore.current_level_name))
                {   
                    Read_status = false;
                }
                
                if (Read_status == true)
                {   
                    line_char = line.ToCharArray();
                    for (int i = 0; i < line_char.Length; i++)
                    {   
                        myboard_value[line_count,i] = line_char[i].ToString();
                    }
                    line_count++;   
                }
                // The Start marker is tested after copying, so the marker line is skipped and
                // copying begins with the next line as row 0.
                if (line.Equals("Start " + Scripts.StoreAndRetrive.SetGetStore.current_level_name))
                {   
                    Read_status = true;
                    line_count = 0;
                }
            }
            else
            {
                if (line.Equals("TutorialEnd"))
                {
                    Read_status = false;
                }

                if (Read_status == true)
                {
                    line_char = line.ToCharArray();
                    for (int i = 0; i < line_char.Length; i++)
                    {
                        myboard_value[line_count, i] = line_char[i].ToString();
                    }
                    line_count++;
                }
                if (line.Equals("TutorialStart"))
                {
                    Read_status = true;
                    line_count = 0;
                }
            }
        }

        // Rows step the y offset c_dis and columns step the x offset r_dis. With distance 1, cell
        // [2,3] lands at board_pos plus (3, starting c_dis + 2). Every cell inside row by col must
        // have been filled from the text, because a null entry fails at Equals.
        for (int i = 0; i < row; i++)
        {
            r_dis = 0;
            for (int j = 0; j < col; j++)
            {
                // "6" marks an empty cell; any other digit is the index into board_object of the
                // prefab to place.
                if (!myboard_value[i, j].Equals("6"))
                {
                    GameObject board_obj = Instantiate(board_object[int.Parse(myboard_value[i, j])]);
                    // Row and column are joined without a separator, so cell [2,3] is named
                    // boardBox23.
                    board_obj.name = "boardBox" + i + "" + j;
                    foreach (Transform needle in board_obj.GetComponentsInChildren<Transform>())
                    {
                        if (needle.tag == "inner_needle" && needle != null)
                        {
                            if (tutorial_bool == false)
                            {
                                Vector3 angles = needle.transform.eulerAngles;
                                // Outside the tutorial, each needle turns to +45 or -45 degrees
                                // with equal odds; tutorial boards keep the prefab angle.
                                angles.z = Random.Range(0, 2) == 1 ? 45 : -45;
                                needle.transform.eulerAngles = angles;
                            }

                            needle.name = "Board_needle" + i + "" + j;
                        }
                    }

                    board_obj.GetComponent<Transform>().position = new Vector2(
                        board_pos.transform.position.x + r_dis, board_pos.transform.position.y + c_dis);
                    // Random.Range(0, 5) yields 0 to 4, so roughly one placed cell in five gets a
                    // coin while howmanycoin is above zero.
                    RandomValue = Random.Range(0, 5);
                    if (howmanycoin > 0)
                    {
                        if (RandomValue == 1 || RandomValue == 5)
                        {
                            GameObject myBoardCoin = Instantiate(BoardCoin);
                            myBoardCoin.GetComponent<Transform>().position = new Vector2(
                                board_obj.GetComponent<Transform>().position.x+.15f, board_obj.GetComponent<Transform>().position.y+.15f);
                            howmanycoin--;
                        }
                    }
                }

                // Advances even for empty cells so later cells keep their column position.
                r_dis += distance;
            }

            c_dis += distance;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
