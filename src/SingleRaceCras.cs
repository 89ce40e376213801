/*
 * When this object enters a Finish trigger, it disables the Player-tagged car's
 * RCC_CarControllerV3, freezes its Rigidbody, makes it kinematic and shows FailedPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SingleRaceCras : MonoBehaviour
{

    public GameObject FailedPanel;
    
    void OnTriggerEnter(Collider other) {

        if(other.gameObject.CompareTag("Finish")) {

            StartCoroutine("Fail");

        }



    }

    /// <summary>
    /// All effects happen before the single yield.
    /// </summary>
    IEnumerator Fail() {

      GameObject.FindWithTag("Player").GetComponent<RCC_CarControllerV3>().enabled =  false;
      GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
      GameObject.FindWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
      FailedPanel.SetActive(true);
      yield return null;

    }




}
