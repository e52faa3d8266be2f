/*
 * Turns attack and skill effect objects on and off when its event methods are called, and plays a
 * sound. Each On method activates its object only when m_CanShowTrial is set, and it plays
 * m_SoundRes whenever a sound component exists. Each Off method hides its object under the same
 * condition and plays nothing. OnDisable hides all four objects without checking the flag, so none
 * stays visible.
 */
using UnityEngine;

public class playEvent : MonoBehaviour {

    public GameObject Attack1;
    public GameObject Attack2;
    public GameObject Attack3;
    public GameObject Skill2;
    public string m_SoundRes;
    /// <summary>
    /// This flag gates only the effect objects, and the sound still plays when it is false.
    /// </summary>
    public bool m_CanShowTrial = false;
    EffectSound m_EffectSound;

    // Use this for initialization
    void Start () {
        // Uses an EffectSound on this object or on a parent, and adds one here when none is found,
        // so the On methods normally have something to play through.
        m_EffectSound = GetComponentInParent<EffectSound>();

        if (m_EffectSound == null)
        {
            m_EffectSound = gameObject.AddComponent(typeof(EffectSound)) as EffectSound;
        }
    }

    void OnDisable()
    {
        if (Attack1 != null) Attack1.SetActive(false);
        if (Attack2 != null) Attack2.SetActive(false);
        if (Attack3 != null) Attack3.SetActive(false);
        if (Skill2 != null) Skill2.SetActive(false);
    }

    void playAttack1On()
    {
        // The same null-and-flag check guards every On and Off method for its own object.
        if (Attack1 != null && m_CanShowTrial)
        {
            Attack1.SetActive(true);
        }

        if (m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playAttack1Off()
    {
        if (Attack1 != null && m_CanShowTrial)
        {
            Attack1.SetActive(false);
        }
        
    }

    void playAttack2On()
    {
        if (Attack2 != null && m_CanShowTrial)
        {
            Attack2.SetActive(true);
        }

        if (m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playAttack2Off()
    {
        if (Attack2 != null && m_CanShowTrial)
        {
            Attack2.SetActive(false);
        }
        
    }

    void playAttack3On()
    {
        if (Attack3 != null && m_CanShowTrial)
        {
            Attack3.SetActive(true);
        }

        if (m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playAttack3Off()
    {
        if (Attack3 != null && m_CanShowTrial)
        {
            Attack3.SetActive(false);
        }
        
    }



    void playSkill2On()
    {
        if (Skill2 != null && m_CanShowTrial)
        {
            Skill2.SetActive(true);
        }

        if (m_EffectSound != null)
        {
            m_EffectSound.Play(m_SoundRes);
        }
    }

    void playSkill2Off()
    {
        if (Skill2 != null && m_CanShowTrial)
        {
            Skill2.SetActive(false);
        }
        
    }
}
