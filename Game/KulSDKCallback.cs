/*
 * Empty MonoBehaviour with no fields or methods; attaching it adds no behavior.
 */
using UnityEngine;
using LitJson;
using Protocol;

public class KulSDKCallback : MonoBehaviour {

}
