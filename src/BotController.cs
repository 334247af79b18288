/*
 * Plays a PlayerSol automatically by pressing and releasing its left and right inputs at random
 * times. StartBot starts two coroutines that each restart themselves: BotJump1 presses a random
 * leg, holds it, releases it and pauses, while BotJump2 checks every frame and releases while
 * Pressing is set. Inputs fire only while Controller.readyButton is true and Player is set.
 * StopBot releases both legs, clears Player and stops the current coroutines.
 */
using UnityEngine;
using System.Collections;

public class BotController : SingletonComponent<BotController>
{
    [HideInInspector]
    public PlayerSol Player;
    [HideInInspector]
    public bool Pressing;

    /// <summary>
    /// Each coroutine stores its newest restart here, so StopBot stops the chain that is running
    /// now.
    /// </summary>
    IEnumerator jump1, jump2;

    bool botStart;
    /// <summary>
    /// Remembers which leg Jump pressed, so Sit releases that same leg.
    /// </summary>
    bool rightLeg;
    int rnd;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Call StopBot before calling this again; otherwise the earlier chains keep running, since
    /// only the newest enumerators are stored.
    /// </summary>
    public void StartBot()
    {
        jump1 = BotJump1();
        StartCoroutine(jump1);
        jump2 = BotJump2();
        StartCoroutine(jump2);
    }

    public void StopBot()
    {
        // Releases both legs before clearing Player so no input stays held.
        if (Player != null)
        {
            Player.ReleaseLeft();
            Player.ReleaseRight();
        }
        Player = null;
        if (jump1 != null)
        {
            StopCoroutine(jump1);
        }
        if (jump2 != null)
        {
            StopCoroutine(jump2);
        }


    }

    void Jump()
    {
        if (SingletonComponent<Controller>.Instance.readyButton && Player != null)
        {
            // The integer Range excludes 20, giving 0–19; values 0–9 press right and 10–19 press
            // left, an even split.
            rnd = UnityEngine.Random.Range(0, 20);
            if (rnd < 10)
            {
                Player.PressRight();
                rightLeg = true;
            }
            else
            {
                Player.PressLeft();
                rightLeg = false;
            }
        }
    }

    void Sit()
    {
        if (SingletonComponent<Controller>.Instance.readyButton && Player != null)
        {
            if (rightLeg)
            {
                Player.ReleaseRight();
            }
            else
            {
                Player.ReleaseLeft();
            }
        }
    }

    IEnumerator BotJump1()
    {
        // One cycle waits 0–0.6 s before pressing, holds 0–3 s, then pauses 0–1.5 s, so it lasts
        // at most 5.1 s.
        float rnd = UnityEngine.Random.Range(0f, 0.6f);
        yield return new WaitForSeconds(rnd);
        Jump();

        rnd = UnityEngine.Random.Range(0f, 3f);
        yield return new WaitForSeconds(rnd);
        Sit();

        rnd = UnityEngine.Random.Range(0f, 1.5f);
        yield return new WaitForSeconds(rnd);
        // Restarts as a new coroutine and updates jump1 so StopBot can still reach it.
        jump1 = BotJump1();
        StartCoroutine(jump1);
    }

    IEnumerator BotJump2()
    {
        // One frame per pass, so while Pressing stays true Sit runs every frame.
        yield return null;
        if (Pressing)
        {
            Sit();
        }
        jump2 = BotJump2();
        StartCoroutine(jump2);
    }
}
