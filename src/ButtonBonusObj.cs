using UnityEngine;
using UnityEngine.UI;

public class ButtonBonusObj : MonoBehaviour
{

    public bool isChoose;


    // Start is called before the first frame update
    void Start()
    {
        // Start clears the inspector value; btnClick only ever sets it true.
        isChoose = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void btnClick()
    {
        isChoose = true;
    }
}
