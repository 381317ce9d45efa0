/*
 * Empty component whose Start and Update do nothing when Unity calls them.
 */
using UnityEngine;

public class FormTextBoxMultiline : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {
    }
}
