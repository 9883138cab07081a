/*
 * Declares an empty component with no fields, methods or behaviour.
 */
using static HelperSystem;
using UnityEngine;
using UnityEngine.UI;


public class ItemRequirementInformationUI : MonoBehaviour
{
  
}
