/*
 * Plays inspector-assigned clips through one AudioSource, reached by other scripts through a
 * static instance and per-sound wrapper methods. Start sets the instance and creates the source,
 * so callers must not use instance before this component's Start has run.
 */
using UnityEngine;

public class SoundManeger : MonoBehaviour
{
    [SerializeField] AudioClip na;
    [SerializeField] AudioClip sa;
    [SerializeField] AudioClip dash;
    [SerializeField] AudioClip jump;
    [SerializeField] AudioClip item;
    [SerializeField] AudioClip door;
    [SerializeField] AudioClip button;
    [SerializeField] AudioClip enemyDie;
    [SerializeField] AudioClip bossAttack;
    [SerializeField] AudioClip bullet;
    [SerializeField] AudioClip getHit;
    [SerializeField] AudioSource audioSource;
    /// <summary>
    /// Holds the last SoundManeger whose Start ran; each new one overwrites it.
    /// </summary>
    public static SoundManeger instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Adds a new AudioSource and replaces any source assigned in the inspector, so that
        // serialized value is never used.
        audioSource =  gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound(AudioClip clip){
        // PlayOneShot lets overlapping clips play together rather than cutting each other off.
        audioSource.PlayOneShot(clip);
    }

    public void SdNA(){
        PlaySound(na);
    }

    public void SdSA(){
        PlaySound(sa);
    }

    public void SdDash(){
        PlaySound(dash);
    }

    public void SdJump(){
        PlaySound(jump);
    }

    public void SdItem(){
        PlaySound(item);
    }

    public void SdDoor(){
        PlaySound(door);
    }

    public void SdButton(){
        PlaySound(button);
    }

    public void SdEnemyDie(){
        PlaySound(enemyDie);
    }

    public void SdGetHit(){
        PlaySound(getHit);
    }    

    public void SdBullet(){
        PlaySound(bullet);
    }  

    public void SdBossAttack(){
        PlaySound(bossAttack);
    }              
}
