/*
 * Loads an ad at start and quits when Escape is released and StartAppWrapper.onBackPressed returns
 * false.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{
  void Start()
  {
    StartAppWrapper.loadAd();
  }

  void Update()
  {
      if(Input.GetKeyUp(KeyCode.Escape))
      {
          if (StartAppWrapper.onBackPressed(gameObject.name) == false)
              exit();
      }
  }

  void exit()
  {
      Application.Quit();
  }
}
