/*
 * A workbench that takes a plant by name, copies the matching prefab's sprite and then counts as
 * occupied.
 */
using UnityEngine;
public class Bancada : MonoBehaviour
{
    public GameObject[] plantas;
    public string nomePlanta;

    public bool bancadaVazia = true;

    public void PlantaSobreBancada(string nomePlantaColetada)
    {
        // The name is stored even when no prefab matches, and the bench then stays empty.
        nomePlanta = nomePlantaColetada;
        for (int i = 0; i < plantas.Length; i++)
        {
            if (plantas[i].name == nomePlantaColetada) {
                bancadaVazia = false;
                GetComponent<SpriteRenderer>().sprite = plantas[i].GetComponent<SpriteRenderer>().sprite;
                break;
            }
        }
    }
}
