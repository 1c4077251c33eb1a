/*
 * Starts loading build scene 1 asynchronously at Start and, regardless of the load's actual
 * progress, fills loadingImage from 0 to 1 at a rate of speed percent per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadingScreen : MonoBehaviour
{
    public Image loadingImage;
    [SerializeField] float currentAmount;
    [SerializeField] float speed;
    bool startLoad;
    // Start is called before the first frame update
    void Start()
    {
        startLoad = false;

        currentAmount = 0;
        SceneManager.LoadSceneAsync(1);
    }
    void LoadScene()
    {
        SceneManager.LoadSceneAsync(1);
    }
    // Update is called once per frame
    void Update()
    {
   
       
        if(currentAmount<100)
        {
            Debug.Log("Loading");
            currentAmount += speed * Time.deltaTime;
        }

        // currentAmount can step slightly past 100 on its last increment, but fillAmount clamps to
        // 1.
        loadingImage.fillAmount = currentAmount / 100;
    }
    private void OnEnable()
    {
        startLoad = true;
    }
}
