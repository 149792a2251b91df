/*
 * A delivery truck: PedidosCarro looks up the delivered item among the current orders, keeps it in
 * pedidos and shows a copy in the next slot, then always passes the name to Pedidos for scoring.
 * TruckAction sets the Animator's "state" value to 1 or 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class Carro : MonoBehaviour
{
    public GameObject[] slots;
    public GameObject[] produtos;
    public GameObject pedidosGameObj;
    public List<GameObject> pedidos;
    private Animator Anim;

    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
    }

    public void PedidosCarro(string name){
        // Only the first eight orders are checked; Instantiate names its copies with "(Clone)",
        // hence the suffix.
        for (int i = 0; i < 8; i++)
        {
            if (pedidosGameObj.GetComponent<Pedidos>().real_itens[i].name == name + "(Clone)") {
                pedidos.Add(pedidosGameObj.GetComponent<Pedidos>().real_itens[i]);
                GameObject itemAux;
                itemAux = Instantiate(pedidos[pedidos.Count-1]);
                // A new slot is used for each delivery; past the last slot it wraps round to the first.
                itemAux.transform.localPosition = slots[(pedidos.Count-1) % slots.Length].transform.localPosition;
                itemAux.transform.parent = slots[(pedidos.Count-1) % slots.Length].transform;
                itemAux.transform.localScale = new Vector2(1,1);
                // After parenting, the copy is reset to the slot's origin at unit scale.
                itemAux.transform.localPosition = new Vector2(0,0);
                break;
            }
        }
        pedidosGameObj.GetComponent<Pedidos>().CheckPedido(name);
    }

    public void TruckAction(int stateTruck) {
        if (stateTruck == 1){
            Anim.SetInteger("state", 1);
        }
        else if (stateTruck == 2){
            Anim.SetInteger("state", 2);
        }
    }
}
