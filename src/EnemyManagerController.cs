/*
 * Turns on extra enemy spawners as the static total score passes 250, 500 and 1000; nothing here
 * turns them off again.
 */
using UnityEngine;
using CompleteProject;

public class EnemyManagerController : MonoBehaviour
{
    public EnemyManager _em2, _em3, _em4;

	// Update is called once per frame
	void Update()
    {
        if (ScoreManager.totalScore > 250)
            _em2.enabled = true;
        if (ScoreManager.totalScore > 500)
            _em3.enabled = true;
        if (ScoreManager.totalScore > 1000)
            _em4.enabled = true;
    }
}
