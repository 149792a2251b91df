// Plays Unity's part for the scripts on the stand-in in stubs/: builds the scenes "Menu" and "Jogo"
// and feeds them time, input and collisions from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public static class Exemplo
{
    /// <summary>
    /// Names of the five plant objects built in the game scene; this order fixes each plant's index
    /// in every itens array built from it.
    /// </summary>
    static readonly string[] plantas = { "Tomate", "Cenoura", "Milho", "Alface", "Abobora" };

    public static void Main(string[] args)
    {
        // An optional first argument seeds UnityEngine.Random, so the same seed and the same
        // commands draw the same board; int.Parse throws on an argument that is not a number.
        Iniciar(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        Console.WriteLine(Mostrar());
        // Reads commands until end of input and prints Comando's answer to each.
        for (string linha; (linha = Console.ReadLine()) != null;)
        {
            // With piped input the command is echoed, so a transcript shows each command above its
            // answer.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + linha);
            Console.WriteLine(Comando(linha));
        }
    }

    // A fresh world on the menu, after its first frame.
    public static void Iniciar(int semente)
    {
        // Reset comes first because it empties roots, coroutines, time, axes and prefs; the scene
        // table is then filled before LoadScene asks it for Menu.
        Engine.Reset();
        UnityEngine.Random.InitState(semente);
        SceneManager.scenes["Menu"] = MontarMenu;
        SceneManager.scenes["Jogo"] = MontarJogo;
        SceneManager.LoadScene("Menu");
        // This frame runs Start on the menu's behaviours before Mostrar first reads the menu.
        Engine.Frame();
    }

    public static string Comando(string linha)
    {
        // Extra spaces are dropped; an empty line leaves p empty, FirstOrDefault gives null and
        // the default branch answers with the usage text.
        var p = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (p.FirstOrDefault())
            {
                // Run counts whole frames of the stub's one-second deltaTime and cuts any
                // fraction: esperar 2.5 runs two frames, esperar 0.5 runs none.
                case "esperar" when p.Length == 2:
                    Engine.Run(Numero(p[1]));
                    break;
                case "mover" when p.Length == 4:
                    // The axes hold only for this run and are cleared afterwards, so input never
                    // carries over into later commands.
                    Input.axes["Horizontal"] = Numero(p[1]);
                    Input.axes["Vertical"] = Numero(p[2]);
                    Engine.Run(Numero(p[3]));
                    Input.axes.Clear();
                    break;
                // Only the collision is sent and no frame runs; the player's and the target's
                // behaviours both get OnCollisionEnter2D, and the target must be active to be
                // found.
                case "tocar" when p.Length == 2:
                    var alvo = GameObject.Find(p[1]);
                    var jogador = GameObject.Find("Player");
                    if (alvo == null || jogador == null)
                        return "não há " + p[1] + " para tocar";
                    Engine.Collide(jogador, alvo);
                    break;
                case "clicar" when p.Length == 1:
                    // Fim stays inactive until the game ends and Find skips inactive objects, so
                    // the end button is found only once it shows; otherwise the menu's button is
                    // tried, and in mid-game neither exists.
                    var botao = GameObject.Find("Fim/Botao") ?? GameObject.Find("Menu/Botao");
                    if (botao == null)
                        return "não há botão para clicar";
                    // The button under Fim is sent Menu and any other button Jogo; the following
                    // frame runs Start on whatever scene is now loaded.
                    botao.GetComponent<UiInteraction>().Carregar(botao.transform.parent.name == "Fim" ? "Menu" : "Jogo");
                    Engine.Frame();
                    break;
                default:
                    return "comando desconhecido: " + linha + " (esperar S, mover H V S, tocar NOME, clicar)";
            }
        }
        catch (FormatException)
        {
            return "número inválido: " + linha;
        }
        return Mostrar();
    }

    /// <summary>
    /// A dot is the decimal separator whatever the machine's culture.
    /// </summary>
    static float Numero(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // What a player would see.
    public static string Mostrar()
    {
        // Only the menu scene has an object named Menu, so when it exists the answer is just the
        // score line.
        var menu = GameObject.Find("Menu");
        if (menu != null)
            return "menu: recorde " + menu.GetComponent<TextMeshProUGUI>().text;
        var jogador = GameObject.Find("Player").transform.position;
        var mao = GameObject.Find("Player/ItemSegurado").GetComponent<ItenSegurado>();
        var carro = GameObject.Find("Carro");
        var pedidos = GameObject.Find("Pedidos").GetComponent<Pedidos>();
        var bancada = GameObject.Find("Bancada").GetComponent<Bancada>();
        var s = new StringBuilder();
        s.AppendLine($"{Time.fixedTime}s  relógio {GameObject.Find("Timer").GetComponent<TextMeshPro>().text}  mão: {(mao.stateSegurado ? mao.itemName : "-")}"
            + $"  pontos {pedidos.txt.text}  carro: estado {carro.GetComponent<Animator>().GetInteger("state")}, {carro.GetComponent<Carro>().pedidos.Count} entregas"
            + $"  jogador ({jogador.x.ToString(CultureInfo.InvariantCulture)}, {jogador.y.ToString(CultureInfo.InvariantCulture)})");
        // One line for each plot base of both fields, in Bases order: field/base, tag, plant name,
        // sprite name (or - with none) and the label text.
        foreach (var b in new[] { "Plantacao_1", "Plantacao_2" }.SelectMany(n => GameObject.Find(n).GetComponent<Plantacao>().Bases))
        {
            var estado = b.GetComponent<BaseState>();
            s.AppendLine($"  {b.transform.parent.name}/{b.name}: {b.tag} {estado.nomePlanta} {b.GetComponent<SpriteRenderer>().sprite?.name ?? "-"} '{estado.txtItem.text}'");
        }
        s.AppendLine("  bancada: " + (bancada.bancadaVazia ? "-" : bancada.nomePlanta));
        // Orders are Instantiate copies, whose names end in (Clone); the suffix is cut so they
        // read as plant names.
        s.AppendLine("  pedidos: " + string.Join(" ", pedidos.real_itens.Select(i => i.name.Replace("(Clone)", ""))));
        // Found only while Fim is active, so this line appears only on the end screen.
        var fim = GameObject.Find("Fim/Pontos");
        if (fim != null)
            s.AppendLine("  fim: pontos " + fim.GetComponent<TextMeshProUGUI>().text);
        // TrimEnd drops the newline left by the last AppendLine.
        return s.ToString().TrimEnd();
    }

    /// <summary>
    /// The new object starts as a root; setting its parent moves it under pai and keeps its world
    /// position.
    /// </summary>
    static GameObject Criar(string nome, GameObject pai, params Type[] tipos)
    {
        var g = new GameObject(nome, tipos);
        if (pai != null)
            g.transform.parent = pai.transform;
        return g;
    }

    // An object with a blank placeholder sprite of its name.
    static SpriteRenderer Desenho(string nome, GameObject pai)
    {
        var r = Criar(nome, pai, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        r.sprite = new Sprite { name = nome };
        return r;
    }

    /// <summary>
    /// Passes the first component of type T to ajustar and returns it; when there is no such
    /// component, ajustar gets null.
    /// </summary>
    static T Com<T>(GameObject g, Action<T> ajustar)
    {
        var c = g.GetComponent<T>();
        ajustar(c);
        return c;
    }

    static void MontarMenu()
    {
        // Menu's text is both the score label Mostrar reads and its SetUpPlayerPrefs' txt; the
        // Botao child is what clicar finds as Menu/Botao.
        var menu = Criar("Menu", null, typeof(TextMeshProUGUI), typeof(SetUpPlayerPrefs));
        Com<SetUpPlayerPrefs>(menu, m => m.txt = menu.GetComponent<TextMeshProUGUI>());
        Criar("Botao", menu, typeof(UiInteraction));
    }

    static void MontarJogo()
    {
        // Prefabs and sprite holders sit under one inactive holder.
        var prefabs = Criar("Prefabs", null);
        // Being inactive, nothing under Prefabs gets Start or Update and Find never sees it, so
        // tocar reaches the root stalls with the same plant names built below.
        prefabs.SetActive(false);
        var itens = plantas.Select(n => Desenho(n, prefabs).gameObject).ToArray();

        // The plot template, handed to both Plantacao objects as Ground_1.
        var chao = Criar("Ground_1", prefabs, typeof(SpriteRenderer), typeof(BaseState));
        chao.tag = "Plantacao";
        chao.layer = 8;
        var barras = Criar("Barras", chao);
        // The bars are created in this order, so GetComponentsInChildren<Image> on a plot yields
        // Moldura, Barra, BarraPodre; each starts hidden, 0.15 high and 0 wide.
        foreach (var n in new[] { "Moldura", "Barra", "BarraPodre" })
        {
            var barra = Criar(n, barras, typeof(RectTransform), typeof(Image));
            barra.GetComponent<Image>().enabled = false;
            barra.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0.15f);
        }
        var rotulo = Criar("Nome", barras, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

        var jogador = Criar("Player", null, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(PlayerController));
        var mao = Criar("ItemSegurado", jogador, typeof(SpriteRenderer), typeof(ItenSegurado));
        mao.GetComponent<SpriteRenderer>().enabled = false;
        // Seven entries: the five plants in plantas order, then the watering can and the rotten
        // sprite.
        Com<ItenSegurado>(mao, i => i.itens = itens.Append(Desenho("RegadorImage", prefabs).gameObject).Append(Desenho("podre", prefabs).gameObject).ToArray());
        // With speed 2 and one-second frames, the tests expect mover 1 0 2 to carry the player 4
        // units.
        Com<PlayerController>(jogador, c => { c.speed = 2; c.vol = 1; c.semente = Desenho("Semente", prefabs); c.events = new AudioClip { name = "evento" }; });
        Com<BaseState>(chao, b =>
        {
            b.itemSegurado = mao;
            b.items = itens;
            b.txtItem = rotulo;
            b.spritePlanta1 = Desenho("Broto1", prefabs);
            b.spritePlanta2 = Desenho("Broto2", prefabs);
            b.spritePlanta3 = Desenho("Broto3", prefabs);
        });

        // One root stall per plant plus the watering can, each with a blank sprite and pointing at
        // the player's hand.
        foreach (var n in plantas.Append("RegadorImage"))
            Desenho(n, null).gameObject.AddComponent<Sementes>().itemHold = mao;
        // Lixo has no components, so touching it reaches only the player's behaviours.
        Criar("Lixo", null);
        var bancada = Criar("Bancada", null, typeof(SpriteRenderer), typeof(Bancada));
        bancada.tag = "Bancada";
        bancada.layer = 8;
        Com<Bancada>(bancada, b => b.plantas = itens);

        var timer = Criar("Timer", null, typeof(TextMeshPro), typeof(Timer));
        Com<Timer>(timer, t => { t.minTime = 4; t.time = timer.GetComponent<TextMeshPro>(); });
        var fim = Criar("Fim", null);
        // The end screen stays hidden until the game ends; its Pontos text becomes the Pedidos'
        // txt2.
        fim.SetActive(false);
        var fimPontos = Criar("Pontos", fim, typeof(TextMeshProUGUI));
        Criar("Botao", fim, typeof(UiInteraction));
        var recorde = Criar("Recorde", null, typeof(TextMeshProUGUI), typeof(SetUpPlayerPrefs));
        Com<SetUpPlayerPrefs>(recorde, r => r.txt = recorde.GetComponent<TextMeshProUGUI>());

        var pedidos = Criar("Pedidos", null, typeof(AudioSource), typeof(Pedidos));
        var carro = Criar("Carro", null, typeof(Animator), typeof(Carro));
        carro.tag = "Carro";
        Com<Carro>(carro, c =>
        {
            c.slots = Enumerable.Range(0, 4).Select(i => Criar("Slot" + i, carro)).ToArray();
            c.produtos = itens;
            c.pedidosGameObj = pedidos;
            c.pedidos = new List<GameObject>();
        });
        Com<Pedidos>(pedidos, p =>
        {
            p.itens = itens;
            // Eight order places; the tests expect one order in real_itens for each place.
            p.lugares = Enumerable.Range(0, 8).Select(i => Criar("Lugar" + i, pedidos)).ToArray();
            p.carro = carro;
            p.canvas = fim;
            p.time = timer;
            p.playerPrefs = recorde;
            p.real_itens = new List<GameObject>();
            p.txt = Criar("Placar", pedidos, typeof(TextMeshPro)).GetComponent<TextMeshPro>();
            p.txt.text = "0";
            p.txt2 = fimPontos.GetComponent<TextMeshProUGUI>();
            p.vol = 1;
            p.acertouSound = new AudioClip { name = "acertou" };
            p.errouSound = new AudioClip { name = "errou" };
        });

        // Both fields share the one template, each set to a 2 by 2 grid whose bases end up in
        // Bases.
        foreach (var n in new[] { "Plantacao_1", "Plantacao_2" })
            Com<Plantacao>(Criar(n, null, typeof(Plantacao)), p => { p.Ground_1 = chao; p.rows = 2; p.collums = 2; p.Bases = new List<GameObject>(); });
    }
}
