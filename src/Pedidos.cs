/*
 * The order board and round clock. Start fills every slot in lugares with a random order, and
 * CheckPedido scores one delivery, swapping a matched order for a new random one in the same
 * place. From whole seconds since the scene began, Update rebuilds the board once at second 1000,
 * sends the truck in and out on a fixed schedule, and shows and saves the score after second 240.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Pedidos : MonoBehaviour
{
    public GameObject[] itens;
    public GameObject[] lugares;
    public GameObject time;
    public GameObject playerPrefs;
    public GameObject carro;
    public GameObject canvas;
    public List<GameObject> real_itens;
    public TextMeshPro txt;
    public TextMeshProUGUI txt2;
    /// <summary>
    /// Random prefab index, shared by PedidosRandom and CheckPedido.
    /// </summary>
    private int valor;
    private int initTime;

    public int currentTime;
    public int pontos;
    public int vol;
    private bool state;
    private bool controlInteraction;
    public AudioClip errouSound;
    public AudioClip acertouSound;
    private AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
      source = GetComponent<AudioSource>();
      initTime = (int) Time.fixedTime;
      PedidosRandom();
    }

    // Update is called once per frame
    void Update()
    {
        // Whole seconds since the scene started; every check below fires only during the one second
        // where the value is exactly equal.
        currentTime = (int) Time.fixedTime - initTime;
        // state keeps the rebuild to a single one: the old orders are hidden, the list is emptied
        // and then refilled.
        if (currentTime == 1000 && !state){
            state = true;
            for (int i = 0; i < real_itens.Count; i++)
            {
                real_itens[i].SetActive(false);
            }
            real_itens.Clear();
            PedidosRandom();
          }

        // The truck arrives (1) at seconds 20, 100, 160 and 210 and leaves (2) at 80, 140, 190 and
        // 235; controlInteraction alternates, so each call runs only on the first frame of its
        // second.
        if (currentTime == 20 && !controlInteraction){
            carro.GetComponent<Carro>().TruckAction(1);
            controlInteraction = true;
        }else if (currentTime == 80 && controlInteraction){
            carro.GetComponent<Carro>().TruckAction(2);
            controlInteraction = false;
        } else if (currentTime == 100 && !controlInteraction){
              carro.GetComponent<Carro>().TruckAction(1);
              controlInteraction = true;
        }else if (currentTime == 140 && controlInteraction){
            carro.GetComponent<Carro>().TruckAction(2);
            controlInteraction = false;
        } else if (currentTime == 160 && !controlInteraction){
              carro.GetComponent<Carro>().TruckAction(1);
              controlInteraction = true;
        }else if (currentTime == 190 && controlInteraction){
            carro.GetComponent<Carro>().TruckAction(2);
            controlInteraction = false;
        } else if (currentTime == 210 && !controlInteraction){
              carro.GetComponent<Carro>().TruckAction(1);
              controlInteraction = true;
        }else if (currentTime == 235 && controlInteraction){
            carro.GetComponent<Carro>().TruckAction(2);
            controlInteraction = false;
        }

        // After 240 seconds the end canvas shows the score every frame, and the score is saved for the menu.
        if (currentTime > 240){
            canvas.SetActive(true);
            txt2.text = pontos.ToString();
            playerPrefs.GetComponent<SetUpPlayerPrefs>().ScorePlayer(pontos);
        }
    }

    public void PedidosRandom(){
        GameObject itemAux;
        for (int i = 0; i < lugares.Length; i++){
          // The upper bound is exclusive, so only itens[0] to itens[4] are used.
          valor = Random.Range(0, 5);
          itemAux = Instantiate(itens[valor]);
          itemAux.transform.localScale = new Vector2(3.5f, 3.5f);
          itemAux.transform.parent = gameObject.transform;
          itemAux.transform.localPosition = lugares[i].transform.localPosition;
          real_itens.Add(itemAux);
      }
    }
    /// <summary>
    /// Stays true unless a match is found, and is set back to true after each check.
    /// </summary>
    private bool errou = true;
    public void CheckPedido(string entregue){
      valor = Random.Range(0, 5);
        for (int i = 0; i < real_itens.Count; i++){
            if(real_itens[i].name == entregue + "(Clone)"){
              source.PlayOneShot(acertouSound, vol);
                errou = false;
                pontos++;
                GameObject itemAux;
                Vector2 aux;
                aux = real_itens[i].transform.localPosition;
                // The new order takes the old one's index and position, so real_itens keeps its
                // count and order.
                Destroy(real_itens[i]);
                itemAux = Instantiate(itens[valor]);
                itemAux.transform.localScale = new Vector2(3.5f, 3.5f);
                itemAux.transform.parent = gameObject.transform;
                itemAux.transform.localPosition = aux;
                real_itens[i] = itemAux;
                // When several orders are the same, only the first matching one is served.
                break;
            }
        }
        // A miss costs one point, so the score can go below zero.
        if(errou){
          pontos--;
          source.PlayOneShot(errouSound, vol);
        }
        errou = true;
        txt.text = pontos.ToString();
    }
}
