/*
 * Other code replaces the text of either of two tk2d text meshes by calling changetext or
 * changetext2; if that mesh is unassigned, the call does nothing.
 */
using UnityEngine;

public class ui_box_changetext : MonoBehaviour
{

   public tk2dTextMesh texto;
   public tk2dTextMesh texto2;


   // Use this for initialization
   void Start()
   {


   }

   // Update is called once per frame
   void Update()
   {

   }


   void changetext(string newtext)
   {
      if (texto != null)
      {
         texto.text = newtext;
         texto.Commit();
      }
   }

   void changetext2(string newtext)
   {
      if (texto2 != null)
      {
         texto2.text = newtext;
         texto2.Commit();
      }
   }

}
