/*
 * Runs a timed minigame in which pooled balloon objects spawn across seven horizontal lanes and
 * coins appear in those lanes, while a tick counter, lapse, serves as the score. OnEnable resets
 * the pools and picks lane x positions from the device model and camera aspect. It also builds the
 * player's fish from saved unlock data or a preset index, then starts a coroutine that calls
 * MiniGame every half second. Each MiniGame tick checks fixed schedules keyed on lapse, spawning
 * balloons through ChoosePufferNumber, PosDif and Choose and coins through ChooseCoinPos, then
 * increments lapse. EndGame is public and is not started in this class; it stops the ticks, copies
 * lapse into the static score, pays coins, saves records in EncryptedPlayerPrefs and animates the
 * end screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AquariumGameLogic2 : MonoBehaviour
{
    //Pontuação e controlador de tempo
    private int lapse;

    /// <summary>
    /// Static, so its value is shared rather than per instance; OnEnable zeroes it and EndGame sets
    /// it to the final lapse, so readers see 0 for the whole round until the end sequence starts.
    /// </summary>
    public static int score;

    //Variaveis auxiliares 
    private int numberFish;
    /// <summary>
    /// Scratch value that the lane switch in PosDif writes and the loop right after it reads to
    /// place the spawned balloon.
    /// </summary>
    private Vector3 startBalloonPosition;
    private Vector3 startScale;
    /// <summary>
    /// A value of -1 makes BuildFish pick a random unlocked fish; any other value is used directly
    /// as the index into gamelogic.fishes. Nothing in this class resets it.
    /// </summary>
    public static int fishSelected = -1;

    //Referencia as outras classes e objetos
    public GameLogic gamelogic;
    public GameObject homeButton;
    /// <summary>
    /// Pool of balloons reused by PosDif; their sprites are addressed purely by child index (visual
    /// child 0, then its children 0 to 6), so the hierarchy must keep that order.
    /// </summary>
    public GameObject fishBalloonParent;
    /// <summary>
    /// Pool of coins; ChooseCoinPos activates the first inactive child and OnEnable deactivates
    /// them all.
    /// </summary>
    public GameObject coinsParent;
    /// <summary>
    /// BuildFish writes the fish parts into the children of this object's child 0, child 0, one
    /// slot per part.
    /// </summary>
    public GameObject fish;
    /// <summary>
    /// Children are used by index in EndGame: 0 to 2 grow and then become clickable, 3 fades in
    /// only on a new record, 4 and 5 fade in, 5 also shows the score text, and 6 fades in first.
    /// </summary>
    public GameObject endComponents;
    public Animator scoreText;
    public Animator scoreNumber;
    public Animator coinJewelCount;

    //Variaveis de aparencia dos inimigos
    public Sprite[] bodies;           //Corpos

    /// <summary>
    /// Like bodies, each of these arrays is indexed by balloon type in Choose, and types 0, 1 and 2
    /// are all used, so each needs at least three entries.
    /// </summary>
    public Sprite[] eyesClosed;       //Olhos fechados
    public Sprite[] semiBlink;        //Olhos fechados meios
    public Sprite[] eyesSemiClosed;   //Olhos quase fechados
    public Sprite[] flipper;          //Nadadeiras

    //Lane das moedas;
    public List<float> coinsLane = new List<float>();

    //Funçao inicial
    private void OnEnable()
    {
        //Reincializa as pontuaçoes
        lapse = 0;
        // Zeroing the shared score at the start of every enable means a leftover value from the
        // previous round is never visible during play.
        score = 0;
        numberFish = 0;

        // Shows 0 here; MiniGame rewrites this label after every tick.
        scoreNumber.GetComponent<EasyFontTextMesh>().Text = lapse.ToString();

        //Desativa as balao de peixe
        for (int i = 0; i < fishBalloonParent.transform.childCount; i++)
        {
            // Pooled balloons go back to inactive at the parent's origin with unit scale on the
            // visual child, which undoes the negative x scale and the size that Choose may have
            // set last round.
            fishBalloonParent.transform.GetChild(i).gameObject.SetActive(false);
            fishBalloonParent.transform.GetChild(i).transform.localPosition = Vector3.zero;
            fishBalloonParent.transform.GetChild(i).GetChild(0).transform.localScale = Vector3.one;

            // Base sorting orders, 6 to 15, for each sprite of the balloon; PosDif adds the
            // running numberFish offset on top of the current values, so restoring them here keeps
            // offsets from piling up across rounds.
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 11;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 12;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 14;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 13;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 14;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 7;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 8;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 9;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 15;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 6;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = 12;
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 12;
        }

        // Disable all the coins
        for (int i = 0; i < coinsParent.transform.childCount; i++)
        {
            // All coins start hidden; ChooseCoinPos activates them one by one.
            coinsParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        //Define o posiçao das moedas
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {
            // Seven lanes at 0, ±1, ±2 and ±3 times a spacing chosen for the screen; here the
            // spacing is 2.6, so the outer lanes sit at ±7.8. This branch runs first and catches
            // any model string containing iPhone but not iPhone10, plus aspects from 1.7 to 1.8
            // such as 16:9 (about 1.78).
            coinsLane = new List<float> { -7.8f, -5.2f, -2.6f, 0.0f, 2.6f, 5.2f, 7.8f };
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {
            // Aspect 1.6 to 1.61, e.g. 16:10 at exactly 1.6; spacing 2.5142858, three times which
            // gives the outer ±7.542857.
            coinsLane = new List<float> { -7.542857f, -5.0285716f, -2.5142858f, 0.0f, 2.5142858f, 5.0285716f, 7.542857f };
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            coinsLane = new List<float> { -7.856571f, -5.2377143f, -2.6188571f, 0.0f, 2.6188571f, 5.2377143f, 7.856571f };
        }
        else if (Camera.main.aspect == 2.0f)
        {

            // Reached only when the aspect is exactly 2.0 as a float; spacing 2.857143, outer
            // lanes ±8.571428.
            coinsLane = new List<float> { -8.571428f, -5.714286f, -2.857143f, 0.0f, 2.857143f, 5.714286f, 8.571428f };
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            // Aspect 2.05 to 2.06; spacing 2.642857, outer lanes ±7.928571.
            coinsLane = new List<float> { -7.928571f, -5.285714f, -2.642857f, 0.0f, 2.642857f, 5.285714f, 7.928571f };
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
        {
            // Because && binds tighter than ||, the condition reads as an iPhone10 model OR an
            // aspect in [2.16, 2.17]; an iPhone10 model only lands here if no earlier aspect range
            // matched.
            coinsLane = new List<float> { -8.073428f, -5.3822856f, -2.6911428f, 0.0f, 2.6911428f, 5.3822856f, 8.073428f };
        }
        else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
        {
            // Aspect 1.4 to 1.43 gets the narrowest spacing, 2.0317714, so the outer lanes are at
            // ±6.0953145.
            coinsLane = new List<float> { -6.0953145f, -4.063543f, -2.0317714f, 0.0f, 2.0317714f, 4.063543f, 6.0953145f };
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
        {
            // Catches iPad models and any aspect of 1.34 or below, e.g. 4:3 at about 1.33, that no
            // earlier branch took.
            coinsLane = new List<float> { -6.857143f, -4.571429f, -2.2857144f, 0.0f, 2.2857144f, 4.571429f, 6.857143f };
        }
        else
        {
            // Aspects between the named ranges, such as 1.5 or 1.9 on a model string matching
            // neither iPhone nor iPad, fall back to the same 2.6 spacing as the first branch.
            coinsLane = new List<float> { -7.8f, -5.2f, -2.6f, 0.0f, 2.6f, 5.2f, 7.8f };
        }

        // Inicializa o fish
        BuildFish();

        // Spawning starts from this coroutine rather than here, so the first MiniGame tick comes
        // about 1.7 seconds after the object is enabled.
        StartCoroutine(ActivateMiniGame());
    }



    /// <summary>
    /// Inclusive range test: true when a lies within range of b on either side, e.g. a = 1.72, b =
    /// 1.7, range = 0.05 gives true, while a = 1.8 gives false.
    /// </summary>
    bool Approximately(float a, float b, float range)
    {
        if (a <= b + range && a >= b - range)
        {
            return true;
        }
        return false;
    }

    //Funçao que controi o fish
    private void BuildFish()
    {
        //Reinicializa as peças desabilitando as outras
        for (int i = 0; i < fish.transform.GetChild(0).GetChild(0).childCount; i++)
        {
            // Every part slot is cleared first so that slots beyond the chosen fish's part count
            // stay blank, with no sprite, after the copy loop below.
            fish.transform.GetChild(0).GetChild(0).GetChild(i).name = "Part";
            fish.transform.GetChild(0).GetChild(0).GetChild(i).localScale = Vector3.one;
            fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
            fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
        }

        //Escolhe um peixe
        int n = 0;
        // The random branch runs only for -1; any other stored value skips the saved unlock data
        // entirely.
        if (fishSelected == -1)
        {
            //Variavel que guarda a posiçao dos peixe
            List<int> numbers = new List<int>();

            //Carrega os peixe que ele ja pegou ate agora
            char[] fishList = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

            //Percorre todos os peixes, e guarda suas posições na variavel auxiliar sempre que ele esta desbloqueado
            for (int i = 0; i < fishList.Length - 8; i++)
            {
                // Index i of the saved string is used as the fish index, and any character other
                // than '0' counts; the loop stops 8 characters short of the end, so the last 8 are
                // never considered. For example "1001000000000" (13 characters) checks indices 0
                // to 4 and collects 0 and 3; a string of 8 characters or fewer collects nothing.
                if (fishList[i] != '0')
                {
                    numbers.Add(i);
                }
            }

            // The int overload of Random.Range excludes its maximum, so every collected index can
            // come up with equal odds; if nothing was collected the list is empty, Random.Range(0,
            // 0) returns 0 and numbers[0] throws.
            n = numbers[Random.Range(0, numbers.Count)];
        }
        else
        {
            n = fishSelected;
        }
        //Pega somente os dados do peixe escolido
        for (int i = 0; i < gamelogic.fishes[n].partName.Length; i++)
        {
            // Part i of the fish data fills child slot i, so the fish object needs at least as
            // many slots as the longest partName array in gamelogic.fishes.
            fish.transform.GetChild(0).GetChild(0).GetChild(i).name = gamelogic.fishes[n].partName[i];
            fish.transform.GetChild(0).GetChild(0).GetChild(i).localPosition = gamelogic.fishes[n].assetsPositions[i];
            fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = gamelogic.fishes[n].sprites[i];
            // Sort layers are shifted by 4 from the data values, e.g. a part with sortLayer 3 is
            // drawn with order 7.
            fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = gamelogic.fishes[n].sortLayer[i] + 4;

            //Caso seja o peixe especial
            if (n == 59 && i == 3)
            {
                // Fish index 59, part 3, gets a fixed larger scale of 1.204; the reset loop sets
                // it back to 1 on the next build, so no other fish inherits it.
                fish.transform.GetChild(0).GetChild(0).GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
            }

            // A part name containing Right follows isMirrored and one containing Left follows
            // isMirrored2; as these are else-if branches, a name containing both words is decided
            // by isMirrored alone, and parts with neither keep the unflipped state from the reset.
            if (gamelogic.fishes[n].isMirrored && gamelogic.fishes[n].partName[i].Contains("Right"))
            {
                fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (!gamelogic.fishes[n].isMirrored && gamelogic.fishes[n].partName[i].Contains("Right"))
            {
                fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
            }
            else if (gamelogic.fishes[n].isMirrored2 && gamelogic.fishes[n].partName[i].Contains("Left"))
            {
                fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (!gamelogic.fishes[n].isMirrored2 && gamelogic.fishes[n].partName[i].Contains("Left"))
            {
                fish.transform.GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
            }
        }
        // The fish is shown only after every part has been assigned.
        fish.gameObject.SetActive(true);
    }

    /// <summary>
    /// Dresses balloon slot fish as type 0, 1 or 2: the type is stored on its BalloonGameAquarium
    /// component and selects one sprite from each sprite array, so type must be a valid index in
    /// all of them.
    /// </summary>
    private void Choose(int fish, int type)
    {
        //Atualiza o componente do balao de peixe passando qual balao é aquele e o tipo dele
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetComponent<BalloonGameAquarium>().typeFish = type;

        //Troca a imagem do balao
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = bodies[type];
        // Both eye groups, visual children 1 and 2, receive the same three eye sprites for the
        // type.
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = eyesClosed[type];
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().sprite = semiBlink[type];
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().sprite = eyesSemiClosed[type];
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().sprite = eyesClosed[type];
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().sprite = semiBlink[type];
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().sprite = eyesSemiClosed[type];
        // Children 3 and 4 both take the type's flipper sprite.
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sprite = flipper[type];
        fishBalloonParent.transform.GetChild(fish).GetChild(0).GetChild(4).GetComponent<SpriteRenderer>().sprite = flipper[type];

        //Rotação aleatoria
        int a = Random.Range(0, 2);
        // a becomes +1 or -1 with equal odds; it multiplies only the x scale below, so -1 mirrors
        // the balloon horizontally.
        if (a == 0)
        {
            a = 1;
        }
        else
        {
            a = -1;
        }

        int b = Random.Range(0, 2);

        // Type sets the size: 0 is 0.87, 1 is 0.7 and any other value 1.05; e.g. type 1 with a =
        // -1 gives scale (-0.7, 0.7, 1).
        if (type == 0)
        {
            fishBalloonParent.transform.GetChild(fish).GetChild(0).localScale = new Vector3(0.87f * a, 0.87f, 1.0f);
        }
        else if (type == 1)
        {
            fishBalloonParent.transform.GetChild(fish).GetChild(0).localScale = new Vector3(0.7f * a, 0.7f, 1.0f);
        }
        else
        {
            fishBalloonParent.transform.GetChild(fish).GetChild(0).localScale = new Vector3(1.05f * a, 1.05f, 1.0f);
        }
    }

    /// <summary>
    /// Waits 1.5 s, fades in the score labels and home button, and waits 0.2 s more before the
    /// button's collider accepts taps, so the button cannot be hit while still invisible.
    /// </summary>
    IEnumerator ActivateMiniGame()
    {
        yield return new WaitForSeconds(1.5f);
        scoreText.SetBool("Fade", true);
        scoreNumber.SetBool("Fade", true);
        homeButton.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(0.2f);
        homeButton.GetComponent<CircleCollider2D>().enabled = true;
        // MiniGame runs at once and then every 0.5 s, so lapse counts half-second ticks; the
        // method is looked up by this string, so renaming MiniGame requires changing it here too.
        InvokeRepeating("MiniGame", 0, 0.5f);
    }

    //Funçao para terminar o mini jogo
    public IEnumerator EndGame()
    {
        // lapse is the number of ticks that ran, so a round of about 30 seconds scores about 60.
        score = lapse;

        //Desabilita o mini jogo e todos os outros objetos em cena
        CancelInvoke();
        homeButton.GetComponent<CircleCollider2D>().enabled = false;
        homeButton.GetComponent<Animator>().SetBool("Fade", false);
        // Children 5 and 6 of this object fade out; which ones are affected depends only on their
        // index.
        transform.GetChild(5).GetComponent<Animator>().SetBool("Fade", false);
        transform.GetChild(6).GetComponent<Animator>().SetBool("Fade", false);
        // The end screen's score text is set before the panel is activated, so it never shows a
        // stale number.
        endComponents.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = score.ToString();

        for (int i = 0; i < fishBalloonParent.transform.childCount; i++)
        {
            // Balloon colliders turn off so no balloon can be hit during the end sequence.
            fishBalloonParent.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
        }

        //Caso seja uma tarefa de pegar algumas moedas em um numero de passos
        if (EncryptedPlayerPrefs.GetInt("ActualTask") == 14 || EncryptedPlayerPrefs.GetInt("ActualTask") == 15 || EncryptedPlayerPrefs.GetInt("ActualTask") == 16)
        {
            // For tasks 14, 15 and 16, reaching the stored Steps value zeroes it, e.g. Steps 50
            // and score 60 gives 0; a lower score leaves Steps unchanged.
            if (score >= EncryptedPlayerPrefs.GetInt("Steps"))
            {
                EncryptedPlayerPrefs.SetInt("Steps", 0);
            }
        }
        // The short pause lets the fade-outs above start before the end panel appears.
        yield return new WaitForSeconds(0.5f);

        //Ativa os componentes de finalizaçao da interface grafica
        endComponents.gameObject.SetActive(true);
        // Child 6 fades in first; the other end components follow after the coin payout.
        endComponents.transform.GetChild(6).GetComponent<Animator>().SetBool("Fade", true);

        //Da as moedas
        yield return new WaitForSeconds(0.3f);
        // Integer division: a score of 47 gives 4 coins, and any score under 10 gives none,
        // skipping the particles, sound and currency update.
        int coins = score / 10;
        if (coins >= 1)
        {
            // The static CoinParticle fields are assigned before CallNonStaticEmission is invoked,
            // with this object's position as the source.
            CoinParticle.particlePosition = this.transform.position;
            coinJewelCount.SetBool("Enter", true);
            CoinParticle.direct = false;
            CoinParticle.CallNonStaticEmission(coins, 1);
            GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);

            // The currency total is increased at once, separately from the particle animation.
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
        }

        //Checa para ver se eh um novo recorde
        if (score > EncryptedPlayerPrefs.GetInt("MaxScore2"))
        {
            // This check must come before the save below; once MaxScore2 equals score, the
            // comparison would be false and the new-record badge would never show.
            endComponents.transform.GetChild(3).GetComponent<Animator>().SetBool("Fade", true);
        }

        //Atualiza o recorde
        if (score > EncryptedPlayerPrefs.GetInt("MaxScore2"))
        {
            // Equal scores are not a record, so a tie neither shows the badge nor rewrites
            // MaxScore2.
            EncryptedPlayerPrefs.SetInt("MaxScore2", score);
        }
        // Children 4 and 5 fade in whether or not a record was set.
        endComponents.transform.GetChild(4).GetComponent<Animator>().SetBool("Fade", true);
        endComponents.transform.GetChild(5).GetComponent<Animator>().SetBool("Fade", true);

        yield return new WaitForSeconds(0.1f);
        // The three end buttons grow 0.1 s apart and only become clickable 0.1 s after the last
        // one starts, so none can be pressed before all have appeared.
        endComponents.transform.GetChild(0).GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.1f);
        endComponents.transform.GetChild(1).GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.1f);
        endComponents.transform.GetChild(2).GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.1f);
        endComponents.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        endComponents.transform.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
        endComponents.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;

    }
    //Funçao para posicionar os baloes de peixe
    private void PosDif(int choose)
    {
        //Escolhe qual a lane do balao de peixe
        switch (choose)
        {
            // Cases 0 to 6 are lane indices from left to right, using the same per-screen x values
            // and branch order as the coinsLane table in OnEnable, so balloon lanes line up with
            // coin lanes. On a 16:9 screen lane 0 is x = -7.8.
            case 0:
                if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
                {
                    startBalloonPosition = new Vector3(-7.8f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
                {
                    startBalloonPosition = new Vector3(-7.542857f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
                {
                    startBalloonPosition = new Vector3(-7.856571f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect == 2.0f)
                {
                    startBalloonPosition = new Vector3(-8.571428f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
                {
                    startBalloonPosition = new Vector3(-7.928571f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
                {
                    startBalloonPosition = new Vector3(-8.073428f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
                {
                    startBalloonPosition = new Vector3(-6.0953145f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
                {
                    startBalloonPosition = new Vector3(-6.857143f, 0.0f, 0.0f);
                }
                else
                {
                    startBalloonPosition = new Vector3(-7.8f, 0.0f, 0.0f);
                }
                break;


            // Lane 1 is two spacings left of centre, e.g. -5.2 with spacing 2.6 or -4.571429 on
            // the iPad branch.
            case 1:
                if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
                {
                    startBalloonPosition = new Vector3(-5.2f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
                {
                    startBalloonPosition = new Vector3(-5.0285716f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
                {
                    startBalloonPosition = new Vector3(-5.2377143f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect == 2.0f)
                {
                    startBalloonPosition = new Vector3(-5.714286f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
                {
                    startBalloonPosition = new Vector3(-5.285714f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
                {
                    startBalloonPosition = new Vector3(-5.3822856f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
                {
                    startBalloonPosition = new Vector3(-4.063543f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
                {
                    startBalloonPosition = new Vector3(-4.571429f, 0.0f, 0.0f);
                }
                else
                {
                    startBalloonPosition = new Vector3(-5.2f, 0.0f, 0.0f);
                }
                break;


            // Lane 2 is one spacing left of centre, e.g. -2.6 with spacing 2.6.
            case 2:
                if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
                {
                    startBalloonPosition = new Vector3(-2.6f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
                {
                    startBalloonPosition = new Vector3(-2.5142858f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
                {
                    startBalloonPosition = new Vector3(-2.6188571f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect == 2.0f)
                {
                    startBalloonPosition = new Vector3(-2.857143f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
                {
                    startBalloonPosition = new Vector3(-2.642857f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
                {
                    startBalloonPosition = new Vector3(-2.6911428f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
                {
                    startBalloonPosition = new Vector3(-2.0317714f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
                {
                    startBalloonPosition = new Vector3(-2.2857144f, 0.0f, 0.0f);
                }
                else
                {
                    startBalloonPosition = new Vector3(-2.6f, 0.0f, 0.0f);
                }
                break;


            case 3:
                // Lane 3 is the centre, 0 on every screen, so it needs no device checks.
                startBalloonPosition = Vector3.zero;
                break;


            // Lanes 4 to 6 mirror lanes 2 to 0 with positive x, e.g. lane 4 is +2.6 with spacing
            // 2.6.
            case 4:
                if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
                {
                    startBalloonPosition = new Vector3(2.6f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
                {
                    startBalloonPosition = new Vector3(2.5142858f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
                {
                    startBalloonPosition = new Vector3(2.6188571f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect == 2.0f)
                {
                    startBalloonPosition = new Vector3(2.857143f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
                {
                    startBalloonPosition = new Vector3(2.642857f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
                {
                    startBalloonPosition = new Vector3(2.6911428f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
                {
                    startBalloonPosition = new Vector3(2.0317714f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
                {
                    startBalloonPosition = new Vector3(2.2857144f, 0.0f, 0.0f);
                }
                else
                {
                    startBalloonPosition = new Vector3(2.6f, 0.0f, 0.0f);
                }
                break;


            // Lane 5 is two spacings right of centre, e.g. 5.714286 when the aspect is exactly
            // 2.0.
            case 5:
                if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
                {
                    startBalloonPosition = new Vector3(5.2f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
                {
                    startBalloonPosition = new Vector3(5.0285716f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
                {
                    startBalloonPosition = new Vector3(5.2377143f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect == 2.0f)
                {
                    startBalloonPosition = new Vector3(5.714286f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
                {
                    startBalloonPosition = new Vector3(5.285714f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
                {
                    startBalloonPosition = new Vector3(5.3822856f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
                {
                    startBalloonPosition = new Vector3(4.063543f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
                {
                    startBalloonPosition = new Vector3(4.571429f, 0.0f, 0.0f);
                }
                else
                {
                    startBalloonPosition = new Vector3(5.2f, 0.0f, 0.0f);
                }
                break;


            // Lane 6 is the rightmost, three spacings from centre, e.g. 7.8 with spacing 2.6.
            case 6:
                if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
                {
                    startBalloonPosition = new Vector3(7.8f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
                {
                    startBalloonPosition = new Vector3(7.542857f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
                {
                    startBalloonPosition = new Vector3(7.856571f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect == 2.0f)
                {
                    startBalloonPosition = new Vector3(8.571428f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
                {
                    startBalloonPosition = new Vector3(7.928571f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f) && Camera.main.aspect <= 2.17)
                {
                    startBalloonPosition = new Vector3(8.073428f, 0.0f, 0.0f);
                }
                else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
                {
                    startBalloonPosition = new Vector3(6.0953145f, 0.0f, 0.0f);
                }
                else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
                {
                    startBalloonPosition = new Vector3(6.857143f, 0.0f, 0.0f);
                }
                else
                {
                    startBalloonPosition = new Vector3(7.8f, 0.0f, 0.0f);
                }
                break;


        }

        //Randomiza o balao
        for (int i = 0; i < fishBalloonParent.transform.childCount; i++)
        {
            // Takes the first inactive balloon in child order; if all are active nothing spawns,
            // yet numberFish still advances below.
            if (!fishBalloonParent.transform.GetChild(i).gameObject.activeSelf)
            {
                fishBalloonParent.transform.GetChild(i).transform.localPosition = startBalloonPosition;

                // Type by tick: up to lapse 20 only type 0 appears; in later windows a roll r from
                // 1 to 100 splits by percent. For example at lapse 42, r = 75 gives type 1 and r =
                // 85 type 2. Every tick at which MiniGame spawns falls inside one of these
                // windows, so Choose runs for each spawned balloon.
                if (lapse <= 20)
                {
                    Choose(i, 0);
                }
                else if (lapse >= 24 && lapse <= 34)
                {
                    // Random.Range(1, 101) yields 1 to 100, so r <= 60 is a 60% chance of type 0.
                    int r = Random.Range(1, 101);
                    if (r <= 60)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 1);
                    }
                }
                else if (lapse >= 38 && lapse <= 46)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 40)
                    {
                        Choose(i, 0);
                    }
                    else if (r > 40 && r <= 80)
                    {
                        Choose(i, 1);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 50 && lapse <= 60 || lapse >= 94 && lapse <= 102)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 50)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 1);
                    }
                }
                else if (lapse >= 66 && lapse <= 76)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 30)
                    {
                        Choose(i, 0);
                    }
                    else if (r > 30 && r <= 70)
                    {
                        Choose(i, 1);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 78 && lapse <= 90)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 60)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 106 && lapse <= 112)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 50)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 118 && lapse <= 132)
                {
                    // Every balloon spawned from lapse 118 to 132 is type 1.
                    Choose(i, 1);
                }
                else if (lapse >= 136 && lapse <= 148)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 30)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 152 && lapse <= 164)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 30)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 1);
                    }
                }
                else if (lapse >= 170 && lapse <= 180)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 50)
                    {
                        Choose(i, 1);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 184 && lapse <= 196)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 30)
                    {
                        Choose(i, 0);
                    }
                    else if (r > 30 && r <= 60)
                    {
                        Choose(i, 1);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 202 && lapse <= 218)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 20)
                    {
                        Choose(i, 0);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                else if (lapse >= 224)
                {
                    int r = Random.Range(1, 101);
                    if (r <= 34)
                    {
                        Choose(i, 0);
                    }
                    else if (r > 34 && r <= 67)
                    {
                        Choose(i, 1);
                    }
                    else
                    {
                        Choose(i, 2);
                    }
                }
                // The balloon is activated only after its position, type and sprites are set.
                fishBalloonParent.transform.GetChild(i).gameObject.SetActive(true);

                //Faz a ordem
                SpriteRenderer[] spriteList = fishBalloonParent.transform.GetChild(i).GetChild(0).GetComponentsInChildren<SpriteRenderer>();
                // Adds the running numberFish offset so each newly spawned balloon's sprites get
                // higher sorting orders than those spawned just before it, until the offset wraps
                // back to 0.
                foreach (SpriteRenderer sprite in spriteList)
                {
                    sprite.sortingOrder = sprite.sortingOrder + numberFish;
                }
                // Leaving the loop here makes one PosDif call spawn at most one balloon.
                break;
            }
        }
        // Offsets run 0, 7, ..., 98, 105 and then back to 0, giving 16 steps before the order
        // wraps.
        if (numberFish >= 100)
        {
            numberFish = 0;
        }
        else
        {
            numberFish += 7;
        }
    }

    //Funçao responsavel por escolher a posiçao dos baloes de peixe
    private void ChoosePufferNumber(int n)
    {
        // Draws n distinct lanes by removing each pick from the list, e.g. n = 3 might give lanes
        // 5, 0 and 2. MiniGame asks for at most 6; with n above 7 the list would be empty and
        // indexing it would throw.
        List<int> chosed = new List<int> { 0, 1, 2, 3, 4, 5, 6 };
        for (int i = 0; i < n; i++)
        {
            int randomChoose = Random.Range(0, chosed.Count);
            PosDif(chosed[randomChoose]);
            chosed.RemoveAt(randomChoose);
        }
    }

    /// <summary>
    /// Places one coin in a random lane from coinsLane and removes that lane, so later coins in the
    /// same round use other lanes; OnEnable is the only code in this class that refills the list.
    /// </summary>
    private void ChooseCoinPos()
    {
        //Escolha a lane da moeda
        int lane = Random.Range(0, coinsLane.Count);

        //Choose the position of the coin
        for (int i = 0; i < coinsParent.transform.childCount; i++)
        {
            // First inactive coin in child order; when every coin is active nothing is placed and
            // the chosen lane stays in the list.
            if (!coinsParent.transform.GetChild(i).gameObject.activeSelf)
            {
                // x is the lane value; y is drawn between -3 and 2.501 with the float overload of
                // Random.Range.
                coinsParent.transform.GetChild(i).transform.localPosition = new Vector3(coinsLane[lane], Random.Range(-3f, 2.501f), 0f);
                // The lane x value is also stored on the coin's CoinsMiniGame2 component.
                coinsParent.transform.GetChild(i).GetChild(0).GetComponent<CoinsMiniGame2>().coinLane = coinsLane[lane];
                coinsParent.transform.GetChild(i).gameObject.SetActive(true);
                coinsLane.RemoveAt(lane);
                break;
            }
        }
    }

    //Funçao principal do minijogo
    private void MiniGame()
    {
        //Faz os baloes de peixe aparecerem
        if (lapse == 0 || lapse == 4 || lapse == 8 || lapse == 11 || lapse == 13 || lapse == 66 || lapse == 68 || lapse == 70 || lapse == 72 || lapse == 74 || lapse == 76 || lapse == 118 || lapse == 120 || lapse == 122 || lapse == 124 || lapse == 126 || lapse == 128 || lapse == 130 || lapse == 132)
        {
            // Spawn schedule: each listed tick spawns the given number of balloons in distinct
            // lanes, and unlisted ticks before 224 spawn none; e.g. lapse 50 spawns 4 and lapse 51
            // spawns nothing.
            ChoosePufferNumber(1);
        }
        else if (lapse == 15 || lapse == 17 || lapse == 20 || lapse == 24 || lapse == 27 || lapse == 30)
        {
            ChoosePufferNumber(2);
        }
        else if (lapse == 31 || lapse == 34 || lapse == 38 || lapse == 42 || lapse == 46 || lapse == 78 || lapse == 84 || lapse == 90 || lapse == 94 || lapse == 98 || lapse == 102)
        {
            ChoosePufferNumber(3);
        }
        else if (lapse == 50 || lapse == 56 || lapse == 60 || lapse == 106 || lapse == 112 || lapse == 136 || lapse == 142 || lapse == 148)
        {
            ChoosePufferNumber(4);
        }
        else if (lapse == 152 || lapse == 158 || lapse == 164 || lapse == 170 || lapse == 175 || lapse == 180 || lapse == 184 || lapse == 190 || lapse == 196)
        {
            ChoosePufferNumber(5);
        }
        else if (lapse == 202 || lapse == 210 || lapse == 218)
        {
            ChoosePufferNumber(6);
        }
        else if (lapse >= 224)
        {
            // From 224 on, every fourth tick (224, 228, 232 and so on) spawns 4 or 5 balloons;
            // Random.Range(1, 3) returns 1 or 2 with equal odds.
            if (lapse == 224 || (lapse - 224) % 4 == 0)
            {
                int r = Random.Range(1, 3);
                if (r == 1)
                {
                    ChoosePufferNumber(4);
                }
                else
                {
                    ChoosePufferNumber(5);
                }
            }
        }


        //Coloca as moedas

        if (lapse <= 186)
        {
            // Up to tick 186 coins appear only at these listed ticks, 21 in all.
            if (lapse == 10 || lapse == 20 || lapse == 32 || lapse == 40 || lapse == 58 || lapse == 66 || lapse == 74 || lapse == 100 || lapse == 106 || lapse == 112 || lapse == 118 || lapse == 124 || lapse == 130 || lapse == 136 || lapse == 142 || lapse == 148 || lapse == 154 || lapse == 160 || lapse == 166 || lapse == 172 || lapse == 178)
            {
                ChooseCoinPos();
            }
        }
        else
        {
            // After 186, a coin is placed every fourth tick starting at 187: 187, 191, 195 and so
            // on.
            if ((lapse - 187) % 4 == 0)
            {
                ChooseCoinPos();
            }
        }

        // lapse advances after the spawn checks, so the first tick runs with lapse 0 and the label
        // shows 1 after it.
        lapse++;
        scoreNumber.GetComponent<EasyFontTextMesh>().Text = lapse.ToString();
    }
}
