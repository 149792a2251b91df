/*
 * A pickup for seeds or the watering can: touching the Player with empty hands puts this object's
 * name in hand, and the can also hides its own sprite. Only a hidden item can be returned;
 * touching it again with full hands shows it, empties the hands and blocks further returns for
 * three seconds.
 */
using UnityEngine;
using System.Collections;
public class Sementes : MonoBehaviour
{
    public GameObject itemHold;
    private bool state;

    public void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.gameObject.name == "Player" && !itemHold.GetComponent<ItenSegurado>().stateSegurado){
            if (gameObject.name == "RegadorImage"){
              GetComponent<SpriteRenderer>().enabled = false;
            }
            itemHold.GetComponent<ItenSegurado>().Item(gameObject.name);
        }
        else if (collider.gameObject.name == "Player" && itemHold.GetComponent<ItenSegurado>().stateSegurado && !GetComponent<SpriteRenderer>().enabled && !state){
          GetComponent<SpriteRenderer>().enabled = true;
          itemHold.GetComponent<ItenSegurado>().itemName = null;
          itemHold.GetComponent<SpriteRenderer>().enabled = false;
          itemHold.GetComponent<ItenSegurado>().stateSegurado = false;
          StartCoroutine(Wait());
        }
    }

    IEnumerator Wait() {
      state = true;
      yield return new WaitForSeconds(3f);
      state = false;
    }

    public void OnCollisionExit2D(Collision2D collider)
    {
    }
}
