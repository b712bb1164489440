/*
 * Mirrors load progress into a fill image and a slider; either may be unassigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using KopiLua;	
public class LoadingProgress : UAiLoadSceneCallBack
{	
	public Image _imageProgress;
	public Slider _slider;

	public override void Progress(float progress){
		if(_imageProgress){
			_imageProgress.fillAmount = progress;
		}
		if(_slider){
			_slider.value = progress;
		}
	}
}
