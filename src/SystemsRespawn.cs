using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SystemsRespawn : MonoBehaviour
{
    public GameObject timerText;
    public GameObject[] listOfZombie;
    public int needRespawnOnOnePoint;                    //тут указываем нужное количество для одного спавнера
    public float delay;                                 //указываем задержку перед окончательным респавном
    public float delayWave;                              //указываем время перед новым респавном
    public Text waveNmberText;

    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    public float minZ;
    public float maxZ;

    public SimpleChangeSky _scs;


    public List<simpleMobController> listOfInstatiatedZombie;   //сюда попадают созданные мобы, по ним отслеживаем количество мобов на сцене
    public GameObject respawnPoint1;
    public GameObject respawnPoint2;
    private bool isTimerStarted;                         
    private float timerEndTime;
    public int killedZombie;
    private GameObject _referencePlayer;
    public int increaseWaveCountZombie = 10;
    private int waveNumber =1;
    private Coroutine respawnCoroutine;
    private bool isRespawning;


    // Start is called before the first frame update
    void Start()
    {
        waveNmberText.text = "Волна " + waveNumber;
        tryRespawnCreeps();

        timerText.SetActive(false);
        _referencePlayer = GameObject.FindGameObjectWithTag("Player");
    }

    //делаем проверку (по факту проверяем, что на сцене нет монстров)
    //если нет, изапускаем таймер
    void Update()
    {
        timerText.SetActive(isTimerStarted);

        // A wave ends only when this list empties, through removeFromList or killAllZombies, and no
        // more of the wave is left to spawn. While the timer runs, the countdown text is refreshed
        // every frame instead of starting another timer.
        if (listOfInstatiatedZombie.Count == 0 && !isRespawning)
        {
            if (!isTimerStarted)
            {
                StartCoroutine(startTimer());
            }
            else
            {
                updateTimerText();
            }
        }
    }

    //в этой функции вместо точек респавна используются рандомные позиции спавна в заданных границах
    public void respawnCreepsInRandoomCoor()
    {
        for (int i = 0; i < needRespawnOnOnePoint; i++)
        {
            Vector3 v = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), Random.Range(minZ, maxZ));
            listOfInstatiatedZombie.Add(Instantiate(listOfZombie[Random.Range(0, listOfZombie.Length)]).GetComponent<simpleMobController>());
            listOfInstatiatedZombie[listOfInstatiatedZombie.Count - 1].gameObject.transform.position = v;
            
            listOfInstatiatedZombie[listOfInstatiatedZombie.Count - 1]._referenceSystemRespawn = this;
        }
    }
    public IEnumerator respawnCreepOnPoint()
    {
        isRespawning = true;
        //создаем зомбей по одному
        for(int i =0;i < needRespawnOnOnePoint; i++)
        {
            //сохраняем ссылку на зомби а так же добавляем его в список
            listOfInstatiatedZombie.Add(Instantiate(listOfZombie[Random.Range(0, listOfZombie.Length)]).GetComponent<simpleMobController>());
            listOfInstatiatedZombie[listOfInstatiatedZombie.Count - 1]._referenceSystemRespawn = this;

            // The integer Random.Range excludes its upper bound, so r is 0 or 1 and each spawn
            // point is picked about half the time.
            int r = Random.Range(0, 2);
            Debug.Log(r);
            switch (r)
            {
                case 0:
                    listOfInstatiatedZombie[listOfInstatiatedZombie.Count-1].gameObject.transform.position = respawnPoint1.transform.position;
                    break;

                case 1:
                    listOfInstatiatedZombie[listOfInstatiatedZombie.Count - 1].gameObject.transform.position = respawnPoint2.transform.position;
                    break;
            }
            // Mobs appear one at a time, so a full wave takes about needRespawnOnOnePoint * delay
            // seconds to spawn.
            yield return new WaitForSeconds(delay);
        }
        isRespawning = false;
    }

    public void tryRespawnCreeps()
    {
        respawnCoroutine = StartCoroutine(respawnCreepOnPoint());
    }

    public void updateTimerText()
    {
        timerText.GetComponent<Text>().text = "Осталось времени " + (timerEndTime-Time.timeSinceLevelLoad).ToString();
    }

    public IEnumerator startTimer()
    {
        // isTimerStarted is set before the first yield, so Update cannot start a second timer on a
        // later frame.
        if(!isTimerStarted)
        {
            // The next wave grows before the pause starts. For example, 5 per wave with an
            // increase of 10 gives 15 next wave.
            needRespawnOnOnePoint = needRespawnOnOnePoint + increaseWaveCountZombie; 
            isTimerStarted = true;
            _scs.setDay(isTimerStarted);
            // This is the absolute time the pause ends, and updateTimerText shows how much of it
            // remains.
            timerEndTime = Time.timeSinceLevelLoad + delayWave;
            yield return new WaitForSeconds(delayWave);
            isTimerStarted = false;
            _scs.setDay(isTimerStarted);

            tryRespawnCreeps();

            waveNumber++;
            waveNmberText.text = "Волна " + waveNumber;
        }
    }

    public void removeFromList(GameObject zombie)
    {
        listOfInstatiatedZombie.Remove(zombie.GetComponent<simpleMobController>());
    }

    public void killAllZombies()
    {
        // Clearing costs 250 gold. With less gold, nothing happens.
        if (_referencePlayer.GetComponent<PlayerStats>().goldValue >= 250)
        {
            // Stopping the spawn coroutine keeps the rest of the current wave from appearing after
            // the clear.
            if (respawnCoroutine != null)
            {
                StopCoroutine(respawnCoroutine);
            }
            isRespawning = false;
            _referencePlayer.GetComponent<PlayerStats>().goldValue -= 250;
        
            for (int i = 0; i < listOfInstatiatedZombie.Count; i++)
            {
                Destroy(listOfInstatiatedZombie[i].gameObject);
            }
            // The list is emptied here because Destroy only takes effect at the end of the frame.
            // The empty list starts the daytime timer on the next Update.
            listOfInstatiatedZombie.RemoveRange(0,listOfInstatiatedZombie.Count);
        }
    }
}
