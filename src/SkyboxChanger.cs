/*
 * At scene start, sets the render skybox to one material taken from skyboxs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyboxChanger : MonoBehaviour {

		public List<Material> skyboxs;

		void Start () {
			RenderSettings.skybox = skyboxs.Random ();
		}
}
