/*
 * Drops pooled footprint objects at a character's feet and plays step sounds, driven by the public
 * OnStep0 to OnStep3 methods, each of which passes a foot index to DoStep. Start adds a kinematic
 * Rigidbody if one is missing, creates the AudioSource and preloads the dry and water clip lists
 * from the resource names, and DoStep relies on all of these. The water flag picks which prefab,
 * height offset and clip list a step uses. The sound volume follows CustomConfig through a handler
 * that is added on enable and removed on disable, destroy or quit.
 */
using System.Collections.Generic;
using UnityEngine;
using AppCore.Common;
using UnityEngine.U2D;

public class Spoor : MonoBehaviour
{
    public string m_SpoorResource;
    public string m_WaterSpoorResource;
    public string[] m_StepSounds;
    public string[] m_WaterStepSounds;
    static float YAxisOffset = 0.0001f;
    /// <summary>
    /// Shared by all instances. Start turns it into (0, 0.0001, 0) the first time it still equals
    /// zero, and water footprints are raised by it.
    /// </summary>
    static Vector3 FeedOffset = Vector3.zero;
    public GameObject[] m_Feet;
    private List<AudioClip> m_SoundClip = new List<AudioClip>();        // 走路停顿声音
    private List<AudioClip> m_WaterSoundClip = new List<AudioClip>();   // 水中走路停顿声音
    private bool m_bInWater;
    private AudioSource m_SoundSource;
    /// <summary>
    /// Position in the current clip list. It starts at -1 so the first step plays clip 0, and
    /// OnDisable resets it to -1.
    /// </summary>
    private int m_CurStepSoundIndex = -1;


    public System.Action<bool> OnInWaterChange;
    public bool InWater
    {
        get { return m_bInWater; }
        private set
        {
            if(m_bInWater != value)
            {
                m_bInWater = value;
                if (OnInWaterChange != null)
                    OnInWaterChange(m_bInWater);
            }
        }
    }
    public GameObject m_Role;

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }

    // Use this for initialization
    void Start ()
    {
        if(FeedOffset == Vector3.zero)
        {
            FeedOffset = new Vector3(0, YAxisOffset, 0);
        }

        // The Rigidbody is added only when missing, and it is kinematic with gravity off so the
        // physics engine does not move the object.
        if (this.gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody == null)
        {
            var rigidBody = this.gameObject.AddComponent(typeof(Rigidbody)) as Rigidbody;
            rigidBody.useGravity = false;
            rigidBody.isKinematic = true;
        }


        // Every Start adds a new AudioSource, with linear rolloff out to 100 units, no Doppler
        // shift and the volume taken from the current config value.
        m_SoundSource = this.gameObject.AddComponent(typeof(UnityEngine.AudioSource)) as AudioSource;
        m_SoundSource.rolloffMode = AudioRolloffMode.Linear;
        m_SoundSource.maxDistance = 100.0f;
        m_SoundSource.volume = (float)CustomConfig.SoundVolume;
        m_SoundSource.dopplerLevel = 0.0f;

        for (int i = 0; i < m_StepSounds.Length; i++)
        {
            // A clip is added even if loading returns null. The null entry keeps its slot in the
            // cycle and simply plays nothing.
            AudioClip clip = ResourcePool.GetResourcePool().LoadResource(m_StepSounds[i], typeof(AudioClip)) as AudioClip;
            m_SoundClip.Add(clip);
        }

        for (int i = 0; i < m_WaterStepSounds.Length; i++)
        {
            AudioClip clip = ResourcePool.GetResourcePool().LoadResource(m_WaterStepSounds[i], typeof(AudioClip)) as AudioClip;
            m_WaterSoundClip.Add(clip);
        }
    }

    public void OnStep0()
    {
        DoStep(0);
    }

    public void OnStep1()
    {
        DoStep(1);
    }

    public void OnStep2()
    {
        DoStep(2);
    }

    public void OnStep3()
    {
        DoStep(3);
    }

    void DoStep(int Index)
    {
        //加载足迹
        if (Index < m_Feet.Length)
        {
            // Only feet listed in m_Feet get a footprint. A prefab is allocated only when its
            // resource name is set; without one no footprint appears, but the sound still plays.
            GameObject GO = null;
            if (m_bInWater)
            {
                if (!string.IsNullOrEmpty(m_WaterSpoorResource))
                {
                    GO = AppCore.Common.GameObjectPool.Allocate(m_WaterSpoorResource, null, true);
                }
            }
            else if (!string.IsNullOrEmpty(m_SpoorResource))
            {
                GO = AppCore.Common.GameObjectPool.Allocate(m_SpoorResource, null, true);
            }

            if (GO != null)
            {
                // The footprint is placed at the foot but takes the role's rotation, so every
                // footprint faces the character's heading.
                GO.transform.position = m_Feet[Index].transform.position;
                GO.transform.rotation = m_Role.transform.rotation;
                // When AutoFreeResouce is present, the footprint gets its resource name and auto
                // free is enabled. The water height offset is applied only in this branch.
                AutoFreeResouce afr = GO.GetComponent(typeof(AutoFreeResouce)) as AutoFreeResouce;
                if(afr != null)
                {
                    if (m_bInWater)
                    {
                        GO.transform.position = GO.transform.position + FeedOffset;
                        afr.ResName = m_WaterSpoorResource;
                    }
                    else
                    {
                        afr.ResName = m_SpoorResource;
                    }
                    afr.EnableAutoFree = true;
                }
                Misc.SetActive(GO, true);
            }
        }


        //播放停顿声音:
        m_CurStepSoundIndex++;
        // The wrap bound follows the current mode's list, so both modes share one counter. With 3
        // dry clips, steps play 0, 1, 2, 0; with an empty list the index becomes 0 and nothing
        // plays.
        if (m_CurStepSoundIndex >= (m_bInWater ? m_WaterSoundClip.Count : m_SoundClip.Count))
        {
            m_CurStepSoundIndex = 0;
        }

        AudioClip Clip = null;
        if (m_bInWater)
        {
            // Index only decides whether a clip plays at all; the clip itself comes from the
            // cycling counter.
            if (Index < m_WaterSoundClip.Count)
            {
                Clip = m_WaterSoundClip[m_CurStepSoundIndex];
            }
        } else if (Index < m_SoundClip.Count)
        {
            Clip = m_SoundClip[m_CurStepSoundIndex];
        }

        if (Clip != null)
        {
            m_SoundSource.PlayOneShot(Clip);
        }
    }
    private void OnSoundVolumeChange(float Value)
    {
        // The null check matters because OnEnable subscribes before Start creates the AudioSource.
        if(m_SoundSource != null)
        {
            m_SoundSource.volume = Value;
        }
    }

    void OnEnable()
    {
        CustomConfig.OnSoundVolumeChange += OnSoundVolumeChange;
    }

    void OnDisable()
    {
        // The field is written directly, so OnInWaterChange is not raised when disabling clears
        // the water state.
        m_bInWater = false;
        m_CurStepSoundIndex = -1;
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }

    void OnApplicationQuit()
    {
        // Removing a handler that is not attached does nothing, so repeating the unsubscribe here,
        // in OnDisable and in OnDestroy raises no error.
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }

    void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }
}
