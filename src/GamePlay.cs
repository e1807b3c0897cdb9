/*
 * Holds scene-wide state reached through the static instance set in Awake. That state is the key
 * count, shown in keyText each frame, and notKill, which any KillCheck call sets to false for the
 * rest of the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public int key;
    public Text keyText;

    public bool notKill;

    public static GamePlay instance;

    private void Awake()
    {
        instance = this;
        notKill = true;
    }
    void Update()
    {
        keyText.text = key.ToString();
    }

    public void GotKey(int gettingKey)
	{
        key += gettingKey;
	}

    public void UseKey()
	{
        key -= 1;
	}

    public void KillCheck()
	{
        notKill = false;
	}
}
