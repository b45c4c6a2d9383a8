using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    // AudioSource со слоем звука
    public AudioSource audio;

    // Изображение при отключенном звуке
    public Sprite muted;

    // Изображение при включенном звуке
    public Sprite unmuted;

    // Кнопка, влияющая на AudioSource и менять изображение
    public Image buttonImage;

    // Звук выключен или нет
    private bool isMuted;

    // Если AudioSource не выбран, то находим по имени
    private void Awake()
    {
        if(audio == null)
        {
            // Needs an object named "GameManager" with an AudioSource; if none is found,
            // GetComponent is called on null and throws.
            audio = GameObject.Find("GameManager").GetComponent<AudioSource>();
        }
    }

    // Функция изменения в UI.Image и AudioSource
    public void Toggle()
    {
        if(audio == null)
        {
            // Looked up again because a destroyed AudioSource compares equal to null in Unity.
            audio = GameObject.Find("GameManager").GetComponent<AudioSource>();
        }
        // isMuted starts false, so the first press mutes; it ignores changes made to audio.mute
        // elsewhere.
        if(isMuted)
        {
            buttonImage.sprite = unmuted;
            audio.mute = false;
        }
        else
        {
            buttonImage.sprite = muted;
            audio.mute = true;
        }
        isMuted = !isMuted;
    }
}
