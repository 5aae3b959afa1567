/*
 * Tracks which balls overlap a bomb's trigger area and switches their bomb-area highlight on and
 * off. InitBomb empties the list, moves the bomb onto its synced ball and activates it. Trigger
 * enter and exit on layer 8 then add or remove balls, and balls already dead are skipped on entry.
 * ShowBombArea and HideBombArea pass the call to every listed ball, while ClearBallList hides the
 * balls, empties the list and deactivates the bomb.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Bomb : MonoBehaviour
{
    /// <summary>
    /// Scratch field that the trigger handlers overwrite on each call; it holds no state between
    /// calls.
    /// </summary>
    Ball ball;

    public Ball syncBomb;
    /// <summary>
    /// Set to true only if at least one ball was listed when ShowBombArea ran.
    /// </summary>
    public bool isShowBombArea = false;

    public List<Ball> bombAreaBalls = new List<Ball>();

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 8)
        {
            ball = col.gameObject.GetComponent<Ball>();

            if (ball != null && !ball.IsDead)
            {
                if (!bombAreaBalls.Contains(ball))
                {
                    bombAreaBalls.Add(ball);  
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.layer == 8)
        {
            ball = col.gameObject.GetComponent<Ball>();

            if (ball != null)
            {
                if (bombAreaBalls.Contains(ball))
                {
                    // A leaving ball gets HideGlowEffect(false) rather than HideBombArea before it
                    // is dropped from the list.
                    ball.HideGlowEffect(false);  
                    bombAreaBalls.Remove(ball);                    
                }
            } 
        }
    }

    public void ClearBallList()
    {
        // Hiding has to come before Clear, because only balls still in the list get their
        // highlight removed.
        HideBombArea();

        bombAreaBalls.Clear();

        gameObject.SetActive(false);
    }

    public void ShowBombArea()
    {
        if (bombAreaBalls.Count > 0)
        {
            isShowBombArea = true;
        }

        for (int i = 0; i < bombAreaBalls.Count; ++i)
        {
            bombAreaBalls[i].ShowBombArea();
        }
    }

    public void AddBombArea(Ball ball)
    {
        if (ball != null)
        {
            if (!bombAreaBalls.Contains(ball))
            {
                bombAreaBalls.Add(ball);
                // Unlike trigger entry, this path does not check IsDead and turns the highlight on
                // at once.
                ball.ShowBombArea();
            }     
        }
    }

    public void HideBombArea()
    {
        for (int i = 0; i < bombAreaBalls.Count; ++i)
        {
            bombAreaBalls[i].HideBombArea(); 
        }

        isShowBombArea = false;
    }

    public void InitBomb(Ball ball)
    {
        // The list is emptied before activation, so trigger entries after activation build a new
        // set.
        bombAreaBalls.Clear();
     
        syncBomb = ball;

        transform.position = syncBomb.transform.position;

        gameObject.SetActive(true);

        isShowBombArea = false;
    }

    public Ball[] GetBombAreaBalls()
    {
        Ball[] balls = new Ball[bombAreaBalls.Count];
        // Returns a copy, so callers can iterate even while triggers change the list.
        bombAreaBalls.CopyTo(balls);

        return balls;
    }

    public int GetBombAreaBallsCount()
    {
        return bombAreaBalls.Count;
    }

    public Ball GetSyncBall()
    {
        return syncBomb;
    }
}
