using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MenuController : MonoBehaviour
{
    [SerializeField] private Slider fovSlider;
    [SerializeField] private TextMeshProUGUI fovValue;

    // Start is called before the first frame update
    void Start()
    {
        fovSlider.onValueChanged.AddListener((v) => ChangeValue());
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void ChangeValue()
    {
        // Only the label is rounded; the stored value keeps the slider's exact value.
        fovValue.text = Mathf.Round(fovSlider.value).ToString();
    }

    public void ApplyFov()
    {
        // Nothing is saved until this is called, so moving the slider alone changes nothing
        // stored.
        PlayerPrefs.SetFloat("FOV", fovSlider.value);
    }
}
