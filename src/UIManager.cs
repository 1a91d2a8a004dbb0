using UnityEngine;

public class UIManager : MonoBehaviour
{

	public GameObject[] cams;
	private int currentCam = 0;
	
    // Start is called before the first frame update
    void Start()
    {
    	SetActiveCams(false);
    	cams[currentCam].SetActive(true);
    }

	public void NextCam()
    {
    	// Turning every camera off first leaves only the chosen one active.
    	SetActiveCams(false);
		currentCam++;
		currentCam = currentCam % 6;
    	cams[currentCam].SetActive(true);
	}
	public void PreviousCam()
    {
    	SetActiveCams(false);
		currentCam--;
		// Adding 6 first keeps C#'s modulo from going negative, so 0 wraps to 5.
		currentCam = (currentCam + 6) % 6;
    	cams[currentCam].SetActive(true);
	}
	
    private void SetActiveCams(bool value)
    {
    	for (int i = 0; i < cams.Length; i++)
    	{
    		cams[i].SetActive(value);
    	}
    }
}
