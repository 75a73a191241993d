/*
 * Serializable data shape for a friends list: an array of entries, each with a name, id and
 * picture whose inner data holds width, height, a silhouette flag and the image URL.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class CFBfriends
{
    [System.Serializable]
    public class Data
    {
        [System.Serializable]
        public class Picture
        {
            [System.Serializable]
            public class Data
            {
                public int height;
                public bool is_silhouette;
                public string url;
                public int width;
            }

            public Data data;
        }


        public string name;
        public string id;
        public Picture picture;
    }

    public Data[] data;
}
