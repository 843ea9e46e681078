/*
 * Loads the card textures once into a static cache and returns them by path; LoadResource must run
 * before CardScript asks for any texture.
 */
using System.Collections.Generic;
using UnityEngine;


    public class ResourceManager
    {
        static Dictionary<string, Texture2D> _listTexture = new Dictionary<string, Texture2D>();

        public static void LoadResource()
        {
            Add(Resource.Img_SuitSpade);
            Add(Resource.Img_SuitDiamond);
            Add(Resource.Img_SuitClub);
            Add(Resource.Img_SuitHeart);
            Add(Resource.Img_JRed);
            Add(Resource.Img_JBlack);
            Add(Resource.Img_QRed);
            Add(Resource.Img_QBlack);
            Add(Resource.Img_KRed);
            Add(Resource.Img_KBlack);
        }

        static private void Add(string sKey)
        {
            // Dictionary.Add throws on a repeated key, so LoadResource can run only once per
            // session; a missing asset is stored as null.
            _listTexture.Add(sKey, Resources.Load<Texture2D>(sKey));
        }

        public static Texture2D GetTexture(string sKey)
        {
            // An unknown key is logged and returns null rather than being loaded on demand.
            if (!_listTexture.ContainsKey(sKey))
            {
                Debug.Log(" List Texture do not contain key : " + sKey);
                return null;
            }

            return _listTexture[sKey];
        }
    }
