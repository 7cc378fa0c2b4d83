/*
 * Builds one pool per prefab in ScapeList, holding squantity[i] inactive copies of each. Copies
 * are named by their pool index and parented here. squantity needs at least as many entries as
 * ScapeList.
 */
using UnityEngine;
using System.Collections;

public class ScapeControl : MonoBehaviour
{
    void Awake()
    {
        init();
    }

    private void init()
    {
        scapeLenght = ScapeList.Length;

        scapepool = new Queue[scapeLenght];

        Scape tempObj;

        for(int i=0;i<scapeLenght;i++)
        {
            scapepool[i] = new Queue();

            for (int k = 0; k < squantity[i]; k++)
            {
                tempObj = (Scape)Instantiate(ScapeList[i]);
                tempObj.name = i.ToString();

                tempObj.gameObject.SetActiveRecursively(false);
                tempObj.gameObject.transform.parent = this.transform;
                scapepool[i].Enqueue(tempObj);
            }
        }
    }

    public Queue[] scapepool;
    public Scape[] ScapeList;

    public int[] squantity;
    public int scapeLenght;
}
