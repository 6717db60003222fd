/*
 * Clicking this object's Button opens url through Application.OpenURL.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGoToUrl : MonoBehaviour {

	public String url;
    
    void Start () {
		this.GetComponent<Button>().onClick.AddListener(delegate{
			Application.OpenURL(url);
		});
	}
}
