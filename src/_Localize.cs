/*
 * Exposes five rule UILabel fields for the inspector; Localize_ is public so UI events can call
 * it.
 */
using UnityEngine;

public class _Localize : MonoBehaviour {

        public UILabel Rule1;
       public UILabel Rule2;
        public UILabel Rule3;
        public UILabel Rule4;
        public UILabel Rule5;

    public void Localize_()
    {
    }

    void UnLocalize_()
    {

    }



}
