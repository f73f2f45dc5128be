/*
 * Plays music on one AudioSource and sound effects on another, with each clip picked by number.
 */
using UnityEngine;

public class SetAudioClip : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioSource audioSourceFX;
    public AudioClip idle;
    public AudioClip bossEncounter;
    public AudioClip WinMenu;
    public AudioClip LostMenu;

    public AudioClip GunShot;
    public AudioClip EnemyDead;

    /// <summary>
    /// 1 is idle, 2 boss encounter, 3 win and 4 lose. Setting the clip and calling Play restarts
    /// the music source, and any other number leaves it unchanged.
    /// </summary>
    public void SetClip(int n){
        switch(n){
            case 1:
                audioSource.clip = idle;
                audioSource.Play();
                break;
            case 2:
                audioSource.clip = bossEncounter;
                audioSource.Play();
                break;
            case 3:
                audioSource.clip = WinMenu;
                audioSource.Play();
                break;
            case 4:
                audioSource.clip = LostMenu;
                audioSource.Play();
                break;
        }
    }

    /// <summary>
    /// 1 is the gunshot and 2 the enemy death. Because one effects source is reused, a new effect
    /// stops the one playing.
    /// </summary>
    public void PlayClip(int n){
         switch(n){
            case 1:
                audioSourceFX.clip = GunShot;
                audioSourceFX.Play();
                break;
            case 2:
                audioSourceFX.clip = EnemyDead;
                audioSourceFX.Play();
                break;
         }


         

    }

  


}
