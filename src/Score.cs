using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    // Text, который меняет значения score игрока
    private Text _text;

    // Начальный текст UI.Text score
    private string initText;

    // Имя игрока
    public string name;

    // Переменная score игрока
    private int score;

    // Если true - игрок является ботом
    public bool isBot;

    // Заполнение полей переменных
    private void Awake()
    {
        _text = GetComponent<Text>();
        initText = _text.text;
        // initText is kept without the number, so each update replaces the digits instead of
        // appending them: "Score: " shows "Score: 0", then "Score: 5" after AddScore(5).
        _text.text = initText + "0";
    }

    // Изменяет score на points, обновляет UI.Text
    public void AddScore(int points)
    {
        score += points;

        UpdateText();
    }

    // Сброс переменной score до 0
    private void ResetScore()
    {
        score = 0;
        UpdateText();
    }

    // Обновить значение UI.Text
    private void UpdateText()
    {
        _text.text = initText + score;
    }

    // Функция получения score
    public int GetScore()
    {
        return score;
    }
}
