/*
 * Moves the player from the input axes and handles collisions through the held-item child,
 * childs[1]. On each collision it checks in turn the trash, the truck, a bench, a rotten or ripe
 * plot, watering and planting; each of these changes the held item and often the plot's tag, which
 * BaseState reads as its state. colhendo marks a held harvested plant, the only kind that can be
 * delivered or put on a bench.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed;
    private Animator Anim;
    public Sprite[] idle;
    private bool playerStop;
    private bool colhendo;
    private bool entregando;
    public GameObject itemPlantado;
    public SpriteRenderer semente;
    /// <summary>
    /// Name of the plant held as a harvest, passed on to the truck or a bench.
    /// </summary>
    public string nomelantaColhida;
    public AudioClip events;
    private AudioSource source;
    public int vol;

    // Start is called before the first frame update
    void Start()
    {
      source = GetComponent<AudioSource>();
      Anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 dir;

        dir.x = Input.GetAxis("Horizontal");
        dir.y = Input.GetAxis("Vertical");
        dir.z = 0;
        Anim.SetFloat("Horizontal", dir.x);
        Anim.SetFloat("Vertical", dir.y);
        Anim.SetFloat("Magnitude", dir.magnitude);

        // Axis values run from −1 to 1, so speed is in units per second at full input.
        transform.position = transform.position + dir * Time.deltaTime * speed;
    }

    public void OnCollisionEnter2D(Collision2D collider)
    {
        SpriteRenderer[] childs;
        // The player's own renderer comes first, so index 1 is the first child renderer, which
        // carries ItenSegurado.
        childs = GetComponentsInChildren<SpriteRenderer>();
        if (collider.gameObject.name == "Lixo"){
              // Anything but the watering can is thrown away and the hands are emptied.
              if (childs[1].GetComponent<ItenSegurado>().itemName != "RegadorImage"){
                source.PlayOneShot(events, vol);
                colhendo = false;
                childs[1].GetComponent<ItenSegurado>().itemName = null;
                childs[1].GetComponent<SpriteRenderer>().enabled = false;
                childs[1].GetComponent<ItenSegurado>().stateSegurado = false;
              }
        }

        // Only a harvest can be delivered; the Carro both shows it and scores it.
        if (collider.gameObject.tag == "Carro" && colhendo){
            source.PlayOneShot(events, vol);
            colhendo = false;
            childs[1].GetComponent<SpriteRenderer>().enabled = false;
            childs[1].GetComponent<ItenSegurado>().stateSegurado = false;
            collider.gameObject.GetComponent<Carro>().PedidosCarro(nomelantaColhida);
        }

        if (collider.gameObject.layer == 8){

            //Bancada estando vazia e você está segurando um item
            if (collider.gameObject.tag == "Bancada" && colhendo && collider.gameObject.GetComponent<Bancada>().bancadaVazia){
                source.PlayOneShot(events, vol);
                colhendo = false;
                collider.gameObject.GetComponent<Bancada>().PlantaSobreBancada(nomelantaColhida);
                childs[1].GetComponent<SpriteRenderer>().enabled = false;
                childs[1].GetComponent<ItenSegurado>().stateSegurado = false;
            }
            //Não segurando um item e Bancada está com um item
            else if (collider.gameObject.tag == "Bancada"  && !childs[1].GetComponent<ItenSegurado>().stateSegurado && !collider.gameObject.GetComponent<Bancada>().bancadaVazia) {
                source.PlayOneShot(events, vol);
                // stateSegurado is cleared before Item is called, since Item does nothing while
                // the hand is full.
                collider.gameObject.GetComponent<Bancada>().bancadaVazia = true;
                colhendo = true;
                collider.gameObject.GetComponent<SpriteRenderer>().sprite = null;
                childs[1].GetComponent<ItenSegurado>().stateSegurado = false;
                childs[1].GetComponent<ItenSegurado>().Item(collider.gameObject.GetComponent<Bancada>().nomePlanta);
                nomelantaColhida = collider.gameObject.GetComponent<Bancada>().nomePlanta;
            }

            // Clearing a rotten plot puts a "podre" item in hand, which the planting branch below
            // refuses and the trash accepts.
            if (collider.gameObject.tag == "Podre" && !childs[1].GetComponent<ItenSegurado>().stateSegurado){
                source.PlayOneShot(events, vol);
                collider.gameObject.GetComponent<BaseState>().txtItem.text = null;
                collider.gameObject.GetComponent<BaseState>().Normalizar();
                childs[1].GetComponent<ItenSegurado>().Item("podre");
            }

            else if (collider.gameObject.tag == "Colher" && !childs[1].GetComponent<ItenSegurado>().stateSegurado){
                 source.PlayOneShot(events, vol);
                 colhendo = true;
                 nomelantaColhida = collider.gameObject.GetComponent<BaseState>().nomePlanta;
                 collider.gameObject.GetComponent<BaseState>().Normalizar();
                 collider.gameObject.GetComponent<BaseState>().txtItem.text = null;
                 childs[1].GetComponent<ItenSegurado>().Item(nomelantaColhida);
            }

            // With the watering can held, an "Agua" plot becomes "Crescendo", and the can stays in
            // hand.
            if (childs[1].GetComponent<ItenSegurado>().stateSegurado && childs[1].GetComponent<ItenSegurado>().itemName == "RegadorImage" && collider.gameObject.tag == "Agua"){
                source.PlayOneShot(events, vol);
                itemPlantado = collider.gameObject;
                collider.gameObject.tag = "Crescendo";
            }
            else if (childs[1].GetComponent<ItenSegurado>().stateSegurado  && childs[1].GetComponent<ItenSegurado>().itemName != "RegadorImage" && collider.gameObject.tag != "Agua" && collider.gameObject.tag != "Crescendo" && childs[1].GetComponent<ItenSegurado>().itemName != "podre" && !colhendo && collider.gameObject.tag != "Bancada" && !entregando && collider.gameObject.tag != "Colher"){
                source.PlayOneShot(events, vol);
                itemPlantado = collider.gameObject;
                childs[1].GetComponent<SpriteRenderer>().enabled = false;
                childs[1].GetComponent<ItenSegurado>().stateSegurado = false;
                // The plot's tag becomes "Agua", and it stores the seed name that BaseState later
                // uses for the ripe sprite.
                collider.gameObject.tag = "Agua";
                collider.gameObject.GetComponent<SpriteRenderer>().sprite = semente.sprite;
                collider.gameObject.GetComponent<BaseState>().nomePlanta = childs[1].GetComponent<ItenSegurado>().itemName;
                collider.gameObject.GetComponent<BaseState>().txtItem.text = childs[1].GetComponent<ItenSegurado>().itemName;
            }

        }
    }
}
