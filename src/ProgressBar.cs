using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image-mask bar filled as current's fraction between minimum and maximum.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public int id;
    public int minimum;
    public int maximum;
    public float current;
    public Image mask;
    public Image fill;
    public Color color;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GetCurrentFill()
    {
        float currentOffset = current - minimum;
        float maximumOffset = maximum - minimum;
        // E.g. minimum 0, maximum 200, current 50 gives 0.25; equal minimum and maximum divides by
        // zero.
        float fillAmount = currentOffset / maximumOffset;
        mask.fillAmount = fillAmount;

        fill.color = color;


    }

}
