using UnityEngine;

/// <summary>
/// Runs the game scene: puts the train saved as "Selected Car" on the track, brakes it in the
/// station and completes the level once the speed lever is down, and ends the run when the train
/// runs past the station.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// The speed lever's value, written by TrackCarController every frame.
    /// </summary>
    public static float SpeedValue;
    /// <summary>
    /// While set, TrackCarController pulls the speed lever down to 0.
    /// </summary>
    public static bool brake;
    /// <summary>
    /// The trains in train-selection order, so "Selected Car" indexes them.
    /// </summary>
    public GameObject[] trains;
    public GameObject gameOverPanel;
    public GameObject levelCompletePanel;
    public GameObject gamePlay;
    public canvascontro levels;
    bool over;
    bool complete;

    void Start()
    {
        // Statics outlive a scene reload, so the brake of the last run is released.
        brake = false;
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(i == PlayerPrefs.GetInt("Selected Car"));
        }
    }

    void Update()
    {
        // Past the station: ends the run as GameOverCollision does.
        if (CollDetection.colOver && !over)
        {
            over = true;
            gameOverPanel.SetActive(true);
            gamePlay.SetActive(false);
            Time.timeScale = 0;
        }
        // In the station: brakes, and once the lever is down completes the level and unlocks the next.
        if (FinishPoint.colPass && !complete)
        {
            brake = true;
            if (SpeedValue == 0)
            {
                complete = true;
                levelCompletePanel.SetActive(true);
                gamePlay.SetActive(false);
                levels.OnLevelComplete();
            }
        }
    }
}
