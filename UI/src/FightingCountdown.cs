/*
 * Shows a fight countdown with one sprite and one sound for each remaining whole second. It is
 * driven by a 1000 ms timer that subtracts the real elapsed time between ticks. At zero it hides
 * the mask and raises OnTickEnd. On the next tick, below zero, it hides everything and stops the
 * timer.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class FightingCountdown : MonoBehaviour
{
    [SerializeField]
    private Image mask;
    [SerializeField]
    private Image image;

    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private AudioClip[] sounds;
    [SerializeField]
    private AudioSource audioSource;

    private long ms;
    private ITimer timer;
    private DateTime lastTickTime;

	public event Action OnTickEnd;

    public void StartCount(long ms)
    {
	    if (timer == null)
	    {
		    // The timer is created on the first start and reused by later StartCount calls.
		    timer = TimerFactory.Instance.Create(TimerType.NormalTimer, "", false);
		    timer.OnTick = OnTick;
		    timer.Interval = 1000;
	    }

        // Rounding up means 2500 ms shows sprite 3. If the count is beyond the sprite array, the
        // image is left unchanged until the count comes within range.
        var index = (int)Math.Ceiling(ms / 1000.0f);
        if (index >= 0 && index < sprites.Length)
        {
            image.sprite = sprites[index];
            image.enabled = true;
        }
        mask.enabled = true;
        this.ms = ms;
        lastTickTime = DateTime.Now;
        timer.Active = true;
    }

    public void Stop()
    {
	    if (timer != null)
	    {
		    timer.Active = false;
	    }
        image.enabled = false;
        mask.enabled = false;
    }

    private void OnTick(ITimer timer)
    {
        var now = DateTime.Now;

        // Subtracting the measured interval, not a fixed 1000, keeps the count tied to wall-clock
        // time even when ticks arrive late.
        ms -= (long)(now - lastTickTime).TotalMilliseconds;
        lastTickTime = now;
        var seconds = (int)Math.Ceiling(ms / 1000.0f);
        if (seconds > 0 && seconds < sprites.Length)
        {
            image.sprite = sprites[seconds];
            image.enabled = true;

            // Sounds are indexed like sprites, so sounds needs an entry for each sprite index
            // used.
            audioSource.clip = sounds[seconds];
            audioSource.volume = CustomConfig.SoundVolume;
            audioSource.Play();
        }
        else if (seconds == 0)
        {
            image.sprite = sprites[0];

            audioSource.clip = sounds[seconds];
            audioSource.volume = CustomConfig.SoundVolume;
            audioSource.Play();

            mask.enabled = false;
			OnTickEnd?.Invoke();
		}
        else if (seconds < 0)
        {
            mask.enabled = false;
            image.enabled = false;
            timer.Active = false;
        }
    }

    private void OnDestroy()
    {
	    if (timer != null)
	    {
		    timer.Destroy();
		    timer = null;
	    }
    }
}
