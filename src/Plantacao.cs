/*
 * Builds a grid of Ground_1 copies one unit apart, collums wide and rows deep, going right in x
 * and down in y from this object's localPosition, and adds them to Bases column by column. Each
 * copy is named by its row digits and then its column digits: rows 2 and collums 3 give 00, 10,
 * 01, 11, 02, 12. A rows value below 2 still gives one row.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plantacao : MonoBehaviour
{
    public GameObject Ground_1;
    public GameObject Ground_2;
    public GameObject Ground_3;
    public int rows;
    public int collums;
    private int currenRow;
    private int currentCollum;

    public List<GameObject>Bases;
    // Start is called before the first frame update
    void Start()
    {

        GameObject grounds;
        Vector2 initPos;
        initPos  = transform.localPosition;
        for (int i = 0; i < collums; i++){
            grounds = Instantiate(Ground_1);
            grounds.transform.localPosition = new Vector2(initPos.x + i, initPos.y);
            grounds.transform.parent = transform;
            grounds.name = currenRow.ToString() + i.ToString();
            currentCollum = i;
            Bases.Add(grounds);
            for (int j = 1; j < rows; j++){
                grounds = Instantiate(Ground_1);
                grounds.transform.localPosition = new Vector2(initPos.x + i, initPos.y - j);
                grounds.transform.parent = transform;
                grounds.name = j.ToString() + currentCollum.ToString();
                Bases.Add(grounds);
            }
        }
    }
}
