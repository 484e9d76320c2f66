/*
 * Runs the main menu: it shows the shared PlayerDataManager rules on four sliders and writes
 * slider changes back, copies player names between the shared data and two sets of input fields,
 * enables the play button only when every name is filled, and plays a transition before loading
 * scene 1. Values written here reach the game scene through PlayerDataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    [Header("Componentes del menú")]
    public Text[] optionsTxt;
    public Slider[] optionsSlider;
    public InputField[] playerName;
    public Button playButton;
    public PanelManager changeScenePanel;
    /// <summary>
    /// Non-null while the transition coroutine runs, so repeated play presses start it only once.
    /// </summary>
    private Coroutine loadScene;

    private void Start()
    {
        for (int i = 0; i < optionsSlider.Length; i++)
        {
            InitializedData(i, optionsSlider[i]);
        }

        InitializePlayerName();
    }

    #region Transiciones
    public void LoadScene()
    {
        if (loadScene == null)
        {
            loadScene = StartCoroutine(CO_LoadScene());
        }
    }

    private IEnumerator CO_LoadScene()
    {
        changeScenePanel.OpenPanel(changeScenePanel.GetComponent<Animator>());

        yield return new WaitForSeconds(1);

        // Scene 1 is loaded only when this runs in scene 0.
        if (SceneManager.GetActiveScene().buildIndex == 0) SceneManager.LoadScene(1);

        loadScene = null;
    }
    #endregion

    #region Player Name

    public void InitializePlayerName()
    {
        // Fields 0 and 1 and fields 2 and 3 each hold the two names, so slot i fills fields i and
        // i + 2; null names are skipped.
        for (int i = 0; i < PlayerDataManager.instance.playerName.Length; i++)
        {
            if(PlayerDataManager.instance.playerName[i] != null)
            {
                playerName[i].text = PlayerDataManager.instance.playerName[i];
                playerName[i + 2].text = PlayerDataManager.instance.playerName[i];
            }
        }

        CheckInteractable();
    }

    public void UpdatePlayerName(int _index)
    {
        PlayerDataManager.instance.playerName[_index] = playerName[_index].text;

        Debug.Log(playerName[_index].text);
    }

    public void UpdatePlayerName2(int _index)
    {
        // Reads the second set of fields, offset by 2, into the same name slot.
        PlayerDataManager.instance.playerName[_index] = playerName[_index + 2].text;

        Debug.Log(playerName[_index + 2].text);
    }

    public void CheckInteractable()
    {
        int _filledNames = 0;

        for (int i = 0; i < PlayerDataManager.instance.playerName.Length; i++)
        {
            // A null name is not equal to the empty string, so it counts as filled here.
            if (PlayerDataManager.instance.playerName[i] != "")
            {
                _filledNames++;
                Debug.Log(PlayerDataManager.instance.playerName[i]);
            }
        }

        // With two names, both must be non-empty to enable play.
        if(_filledNames == PlayerDataManager.instance.playerName.Length)
        {
            playButton.interactable = true;
        }
        else
        {
            playButton.interactable = false;
        }
    }
    #endregion

    #region Sliders
    public void InitializedData(int _index, Slider _slider)
    {
        // Slider indices map 0 to maxRounds, 1 to roundTime, 2 to maxEggs and 3 to maxTrap, the
        // same mapping UpdatePlayerDataValues uses; other indices are ignored.
        if (_index == 0)
        {           
            _slider.value = PlayerDataManager.instance.maxRounds;           
        }
        else if (_index == 1)
        {           
            _slider.value = PlayerDataManager.instance.roundTime;            
        }
        else if (_index == 2)
        {           
            _slider.value = PlayerDataManager.instance.maxEggs;           
        }
        else if (_index == 3)
        {           
            _slider.value = PlayerDataManager.instance.maxTrap;          
        }
    }

    public void ChangeSliderText(int _index)
    {
        optionsTxt[_index].text = optionsSlider[_index].value.ToString();
        UpdatePlayerDataValues(_index, optionsSlider[_index]);
    }

    public void UpdatePlayerDataValues(int _index, Slider _slider)
    {
        if(_index == 0)
        {
            // The cast truncates, so a slider value of 12.7 stores 12.
            PlayerDataManager.instance.maxRounds = (int)_slider.value;
        }
        else if (_index == 1)
        {
            PlayerDataManager.instance.roundTime = (int)_slider.value;
        }
        else if (_index == 2)
        {
            PlayerDataManager.instance.maxEggs = (int)_slider.value;
        }
        else if (_index == 3)
        {
            PlayerDataManager.instance.maxTrap = (int)_slider.value;
        }
    }

    #endregion

    #region Audio

    public void PlayButtonSound(AudioClip _clip)
    {
        AudioManager.instance.PlaySound(_clip);
    }
    #endregion
}
