/*
 * Spins the object about its own up axis at speed degrees per second.
 */
using UnityEngine;

[AddComponentMenu("Scripts/RotateScript")]
public class RotateScript : MonoBehaviour
{
   public int speed = 100;
        
   /// <summary>
   /// Scaling by Time.deltaTime keeps the rate independent of frame rate.
   /// </summary>
   void Update()
   {
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
   }
}
