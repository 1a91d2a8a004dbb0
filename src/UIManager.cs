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
		currentCam = currentCam % cams.Length;
    	cams[currentCam].SetActive(true);
	}
	public void PreviousCam()
    {
    	SetActiveCams(false);
		currentCam--;
		// Adding the count first keeps C#'s modulo from going negative, so 0 wraps to the last.
		currentCam = (currentCam + cams.Length) % cams.Length;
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
