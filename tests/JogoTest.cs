// The jobs of ../shared/JOBS.md, played through the example's scenes and commands on the stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test starts from Iniciar(4) on the menu; the
/// engine's state is static, which is why parallel runs are turned off.
/// </summary>
public class JogoTest
{
    // Seed 4 draws a board with Tomate on it and no Cenoura.
    public JogoTest() => Exemplo.Iniciar(4);

    /// <summary>
    /// Runs one command and returns what Mostrar prints after it, or an error text.
    /// </summary>
    static string C(string linha) => Exemplo.Comando(linha);
    static GameObject G(string nome) => GameObject.Find(nome);
    /// <summary>
    /// The held item's name, or null with empty hands.
    /// </summary>
    static string Segurado => G("Player/ItemSegurado").GetComponent<ItenSegurado>() is var m && m.stateSegurado ? m.itemName : null;
    static Pedidos Quadro => G("Pedidos").GetComponent<Pedidos>();
    static string Desenho(string nome) => G(nome).GetComponent<SpriteRenderer>().sprite?.name;

    // Plants, waters a second later and gives the can back.
    static void Plantar(string planta, string lote)
    {
        // Takes the seed at its stall, plants it, waits a second, takes the can, waters the plot
        // and returns the can; no time passes after the watering.
        foreach (var c in new[] { "tocar " + planta, "tocar " + lote, "esperar 1", "tocar RegadorImage", "tocar " + lote, "tocar RegadorImage" })
            C(c);
    }

    /// <summary>
    /// After 27 more seconds the plot is ready, and the last touch is made with empty hands.
    /// </summary>
    static void Colher(string planta, string lote = "Plantacao_1/00")
    {
        Plantar(planta, lote);
        C("esperar 27");
        C("tocar " + lote);
    }

    [Fact]
    public void Menu_MostraAPontuacaoSalvaECarregaOJogo()
    {
        // The score is saved before the menu is reloaded, so the menu's first frame shows it.
        PlayerPrefs.SetInt("Score", 5);
        SceneManager.LoadScene("Menu");
        Assert.Equal("menu: recorde 5", C("esperar 1"));
        C("clicar");
        Assert.NotNull(G("Player"));
        Assert.Null(G("Menu"));
    }

    [Fact]
    public void Campo_DispoeOsLotesEmLinhasEColunas()
    {
        C("clicar");
        var bases = G("Plantacao_1").GetComponent<Plantacao>().Bases;
        // Bases come column by column: 10 sits one unit below 00, and 01 one unit to its right.
        Assert.Equal(new[] { "00", "10", "01", "11" }, bases.Select(b => b.name));
        Assert.Equal(-1, bases[1].transform.position.y - bases[0].transform.position.y);
        Assert.Equal(1, bases[2].transform.position.x - bases[0].transform.position.x);
    }

    [Fact]
    public void Andar_MoveOJogadorEAnima()
    {
        C("clicar");
        C("mover 1 0 2");
        var anim = G("Player").GetComponent<Animator>();
        // Two one-second frames at speed 2 with the horizontal axis at 1 carry the player from 0
        // to 4.
        Assert.Equal(4, G("Player").transform.position.x);
        Assert.Equal(new[] { 1f, 0f, 1f }, new[] { anim.GetFloat("Horizontal"), anim.GetFloat("Vertical"), anim.GetFloat("Magnitude") });
    }

    [Fact]
    public void Bancas_DaoASementeEORegadorQueVolta()
    {
        C("clicar");
        // The can is taken only after Lixo has emptied the hand.
        C("tocar Tomate");
        Assert.Equal("Tomate", Segurado);
        C("tocar Lixo");
        C("tocar RegadorImage");
        // While the can is held its stall's sprite is hidden; touching the stall again gives it
        // back.
        Assert.Equal(("RegadorImage", false), (Segurado, G("RegadorImage").GetComponent<SpriteRenderer>().enabled));
        C("tocar RegadorImage");
        Assert.Equal(((string)null, true), (Segurado, G("RegadorImage").GetComponent<SpriteRenderer>().enabled));
        // Right after a return, two quick touches leave the can in hand; three seconds later a
        // touch returns it.
        C("tocar RegadorImage");
        C("tocar RegadorImage");
        Assert.Equal("RegadorImage", Segurado);
        C("esperar 3");
        C("tocar RegadorImage");
        Assert.Null(Segurado);
    }

    [Fact]
    public void Plantar_SementeNoLoteEsperaAguaEPerdeSeNaoRegada()
    {
        C("clicar");
        C("tocar Tomate");
        // An unwatered seed gives tag Agua, the seed sprite, the plant's name on the label and
        // empty hands.
        C("tocar Plantacao_2/11");
        var lote = G("Plantacao_2/11");
        Assert.Equal(("Agua", "Semente", "Tomate", (string)null), (lote.tag, Desenho("Plantacao_2/11"), lote.GetComponent<BaseState>().txtItem.text, Segurado));
        // The plot waits 31 seconds for water and reverts at the 32nd, clearing its sprite and
        // label.
        C("esperar 31");
        Assert.Equal("Agua", lote.tag);
        C("esperar 1");
        Assert.Equal(("Plantacao", (string)null, (string)null), (lote.tag, Desenho("Plantacao_2/11"), lote.GetComponent<BaseState>().txtItem.text));
    }

    [Fact]
    public void Crescer_RegadoPassaPorTresFasesAmaduraEApodrece()
    {
        C("clicar");
        Plantar("Tomate", "Plantacao_1/00");
        var lote = G("Plantacao_1/00");
        var barras = lote.GetComponentsInChildren<Image>();
        Assert.Equal("Crescendo", lote.tag);
        // After Plantar: Broto1 at 1 s with the bar full, Broto2 at 9 s with it at 0.68, Broto3 at
        // 17 s, ripe at 28 s, still ripe at 52 s, then rotten, blue and with every bar hidden at
        // 53 s.
        C("esperar 1");
        Assert.Equal(("Broto1", 1f), (Desenho("Plantacao_1/00"), barras[1].GetComponent<RectTransform>().sizeDelta.x));
        C("esperar 8");
        Assert.Equal(("Broto2", 0.68f), (Desenho("Plantacao_1/00"), barras[1].GetComponent<RectTransform>().sizeDelta.x));
        C("esperar 8");
        Assert.Equal("Broto3", Desenho("Plantacao_1/00"));
        C("esperar 11");
        Assert.Equal(("Colher", "Tomate"), (lote.tag, Desenho("Plantacao_1/00")));
        C("esperar 24");
        Assert.Equal("Colher", lote.tag);
        C("esperar 1");
        Assert.Equal(("Podre", Color.blue), (lote.tag, lote.GetComponent<SpriteRenderer>().color));
        Assert.All(barras, b => Assert.False(b.enabled));
    }

    [Fact]
    public void Colher_MaosVaziasPegamOFrutoOuLimpamOPodre()
    {
        C("clicar");
        Colher("Tomate");
        Assert.Equal(("Tomate", "Plantacao"), (Segurado, G("Plantacao_1/00").tag));
        C("tocar Lixo");
        Plantar("Milho", "Plantacao_1/10");
        C("esperar 53");
        var lote = G("Plantacao_1/10");
        Assert.Equal("Podre", lote.tag);
        C("tocar Plantacao_1/10");
        // Clearing a rotten plot puts podre in the hand, frees the plot and restores white.
        Assert.Equal(("podre", "Plantacao", Color.white), (Segurado, lote.tag, lote.GetComponent<SpriteRenderer>().color));
    }

    [Fact]
    public void MaosCheias_NaoPegamSementeNemColhemNemLimpamOPodre()
    {
        C("clicar");
        Plantar("Tomate", "Plantacao_1/00");
        C("esperar 27");
        // With Milho in hand, Cenoura is not taken and the ripe plot is not picked.
        C("tocar Milho");
        C("tocar Cenoura");
        C("tocar Plantacao_1/00");
        Assert.Equal(("Milho", "Colher"), (Segurado, G("Plantacao_1/00").tag));
        C("tocar Lixo");
        C("tocar RegadorImage");
        // 27 plus 26 makes 53 seconds, so the plot is rotten, and the can in hand does not clear
        // it.
        C("esperar 26");
        C("tocar Plantacao_1/00");
        Assert.Equal(("RegadorImage", "Podre"), (Segurado, G("Plantacao_1/00").tag));
    }

    [Fact]
    public void Lixo_DescartaOQueSeSeguraMenosORegador()
    {
        C("clicar");
        C("tocar Tomate");
        C("tocar Lixo");
        Assert.Null(Segurado);
        C("tocar RegadorImage");
        C("tocar Lixo");
        Assert.Equal("RegadorImage", Segurado);
    }

    [Fact]
    public void Bancada_GuardaOFrutoEODevolve()
    {
        C("clicar");
        Colher("Tomate");
        C("tocar Bancada");
        Assert.Equal(("Tomate", (string)null), (Desenho("Bancada"), Segurado));
        C("tocar Bancada");
        Assert.Equal(("Tomate", (string)null, true), (Segurado, Desenho("Bancada"), G("Bancada").GetComponent<Bancada>().bancadaVazia));
    }

    [Fact]
    public void Entregar_FrutoPedidoPontuaTrocaOPedidoEVaiProCarro()
    {
        C("clicar");
        var antes = Quadro.real_itens.ToList();
        // Seed 4 puts Tomate among the orders, so i points at one of them.
        int i = antes.FindIndex(o => o.name == "Tomate(Clone)");
        Colher("Tomate");
        C("tocar Carro");
        Assert.Equal(("1", "acertou"), (Quadro.txt.text, G("Pedidos").GetComponent<AudioSource>().lastPlayed.name));
        // Only the fulfilled place gets a new order object; every other place keeps its own.
        Assert.NotSame(antes[i], Quadro.real_itens[i]);
        Assert.Equal(antes.Where((o, k) => k != i), Quadro.real_itens.Where((o, k) => k != i));
        Assert.Equal("Tomate", G("Slot0").GetComponentsInChildren<SpriteRenderer>().Single().sprite.name);
    }

    [Fact]
    public void Entregar_SemPedidoCustaUmPontoESementeNaoSeEntrega()
    {
        C("clicar");
        C("tocar Cenoura");
        // A seed is not delivered: it stays in the hand and the score stays 0.
        C("tocar Carro");
        Assert.Equal(("Cenoura", "0"), (Segurado, Quadro.txt.text));
        C("tocar Lixo");
        Colher("Cenoura");
        // Cenoura is not ordered under seed 4, so the harvested one costs a point, plays errou and
        // adds nothing to the car.
        C("tocar Carro");
        Assert.Equal(("-1", "errou"), (Quadro.txt.text, G("Pedidos").GetComponent<AudioSource>().lastPlayed.name));
        Assert.Empty(G("Carro").GetComponent<Carro>().pedidos);
    }

    [Fact]
    public void Entregar_MaisQueAsVagasDoCarroContinuaPontuando()
    {
        C("clicar");
        for (int i = 0; i < 5; i++)
        {
            // Each round grows and delivers the current first order, so all five deliveries score.
            Colher(Quadro.real_itens[0].name.Replace("(Clone)", ""));
            C("tocar Carro");
        }
        Assert.Equal("5", Quadro.txt.text);
        // The car has four slots, so the fifth delivery lands in Slot0 beside the first.
        Assert.Equal(2, G("Slot0").GetComponentsInChildren<SpriteRenderer>().Length);
    }

    [Fact]
    public void Pedidos_SorteiaUmPedidoPorLugar()
    {
        C("clicar");
        var nomes = Quadro.itens.Take(5).Select(i => i.name + "(Clone)");
        // One order per place, each a copy of one of the five plants.
        Assert.Equal(Quadro.lugares.Length, Quadro.real_itens.Count);
        Assert.All(Quadro.real_itens, o => Assert.Contains(o.name, nomes));
    }

    [Fact]
    public void Carro_VemEVaiNosHorarios()
    {
        C("clicar");
        float inicio = Time.fixedTime;
        var anim = G("Carro").GetComponent<Animator>();
        var mudancas = new List<(float, int)>();
        // C never returns null; the check only makes each pass wait one second before the state is
        // read.
        for (int estado = 0; Time.fixedTime - inicio < 240;)
            if (C("esperar 1") != null && anim.GetInteger("state") != estado)
                mudancas.Add((Time.fixedTime - inicio, estado = anim.GetInteger("state")));
        // Seconds after the click at which the car's animator state changed, each with its new
        // value.
        Assert.Equal(new[] { (20f, 1), (80f, 2), (100f, 1), (140f, 2), (160f, 1), (190f, 2), (210f, 1), (235f, 2) }, mudancas);
    }

    [Fact]
    public void Relogio_ContaDeQuatroMinutosAteZero()
    {
        // Five minutes on the menu first: the count starts with the game scene.
        C("esperar 300");
        C("clicar");
        var relogio = G("Timer").GetComponent<Timer>();
        C("esperar 1");
        // The count starts with the game scene, not the menu; these are the clock texts at 1, 60
        // and 61 seconds.
        Assert.Equal("04:59", relogio.time.text);
        C("esperar 59");
        Assert.Equal("03:00", relogio.time.text);
        C("esperar 1");
        Assert.Equal("03:59", relogio.time.text);
        C("esperar 178");
        // At 239 seconds the game is still on; at 240 the clock reads 00:00 and endGame is set.
        Assert.False(relogio.endGame);
        C("esperar 1");
        Assert.Equal(("00:00", true), (relogio.time.text, relogio.endGame));
    }

    [Fact]
    public void Fim_MostraESalvaAPontuacaoEVoltaAoMenu()
    {
        C("clicar");
        Colher("Tomate");
        C("tocar Carro");
        // 1 + 27 + 212 makes 240 seconds after the click, so the clock has just ended and Fim
        // still hides; it shows one second later.
        C("esperar 212");
        Assert.Null(G("Fim"));
        Assert.EndsWith("fim: pontos 1", C("esperar 1"));
        // The single point is saved as Score and then shown on the menu.
        Assert.Equal(1, PlayerPrefs.GetInt("Score"));
        Assert.Equal("menu: recorde 1", C("clicar"));
        // A second game runs its own four minutes.
        C("clicar");
        // The new game scene builds Fim inactive again, so it is hidden.
        Assert.Null(G("Fim"));
    }
}
