/*
 * Carregar replaces the current scene with the named one.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;

public class UiInteraction : MonoBehaviour
{


  public void Carregar(string name) {
            SceneManager.LoadScene(name);
  }
}
