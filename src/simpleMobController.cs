/*
 * Drives one zombie: each frame it heads for the object tagged Player and, within attackDistance,
 * damages its PlayerStats at most once per timeBetweenAttacks. A killing hit through setDamage
 * pays the static score counters and the player's gold and exp, then has _referenceSystemRespawn
 * drop this object before it is destroyed.
 */
using UnityEngine;

public class simpleMobController : MonoBehaviour
{
    public SystemsRespawn _referenceSystemRespawn;
    public float hp = 100, damage = 10;
    public float attackDistance = 1.5f, timeBetweenAttacks = 1;
    public int scoreValue = 10, goldValue = 5, expValue = 1;
    NavMeshAgent _nav;
    GameObject _referencePlayer;
    float timer;
    bool isDead = false;

    void Start()
    {
        _nav = GetComponent<NavMeshAgent>();
        _referencePlayer = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        _nav.SetDestination(_referencePlayer.transform.position);
        // Hits the player once per timeBetweenAttacks while within reach.
        timer += Time.deltaTime;
        if (timer >= timeBetweenAttacks && Vector3.Distance(transform.position, _referencePlayer.transform.position) < attackDistance)
        {
            timer = 0;
            _referencePlayer.GetComponent<PlayerStats>().setDamage(damage);
        }
    }

    public void setDamage(float damage)
    {
        // isDead blocks a second payout from further hits in the same frame, because Destroy takes
        // effect only at the frame's end.
        if (isDead)
            return;
        // With 100 hp, 34-damage hits leave 66, then 32, then -2, so the third one kills.
        hp -= damage;
        if (hp <= 0)
        {
            // A kill pays score to the shop and gold and exp to the player, and leaves the wave.
            isDead = true;
            ScoreManager.score += scoreValue;
            ScoreManager.totalScore += scoreValue;
            PlayerStats stats = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
            stats.goldValue += goldValue;
            stats.expValue += expValue;
            _referenceSystemRespawn.removeFromList(gameObject);
            Destroy(gameObject);
        }
    }
}
