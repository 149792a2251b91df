/*
 * Shows the item the player holds: while nothing is held, Item copies the sprite of the prefab
 * with the same name, and further calls are ignored until stateSegurado is cleared.
 */
using UnityEngine;

public class ItenSegurado : MonoBehaviour {
    public bool stateSegurado;
    public GameObject[] itens;
    public string itemName;


    public void Item(string name) {

        if (!stateSegurado) {
            // With no matching prefab, the hand is still marked full.
            stateSegurado = true;
            for (int i = 0; i < itens.Length; i++)
            {
                if (name == itens[i].name){
                    itemName = name;
                    GetComponent<SpriteRenderer>().enabled = true;
                    GetComponent<SpriteRenderer>().sprite = itens[i].GetComponent<SpriteRenderer>().sprite;
                    break;
                }
            }
        }
    }
}
