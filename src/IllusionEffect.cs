/*
 * Makes three clones beside the object and, every 0.05 seconds, moves them onto its latest
 * recorded positions so they trail behind it. Init must run once, and destroying the object also
 * destroys the clones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

// Effect for illusion trail
public class IllusionEffect: MonoBehaviour
{
    private const int NUMBER_ILLU = 3;

    private List<GameObject> _listIllu;
    private List<Vector3> _listPos = new List<Vector3>();
    private int _nIndex = -1;

    private void OnDestroy()
    {
        if (_listIllu == null) {
            return;
        }
        foreach(GameObject go in _listIllu) {
            GameObject.Destroy(go);
        }
        _listIllu.Clear();
    }

    public void Init()
    {
        _listIllu = new List<GameObject>();

        Transform parent = this.transform.parent;
        for(int i=0; i<NUMBER_ILLU; ++i) {
            // The clones carry this component but never get Init, so they start no trails of their
            // own.
            GameObject objIllu = GameObject.Instantiate(gameObject);
            objIllu.transform.SetParent(parent);
            objIllu.transform.localScale = Vector3.one;
            objIllu.transform.position = this.transform.position;
            _listIllu.Add(objIllu);
        }

        for(int i=0; i<NUMBER_ILLU; ++i) {
            _listPos.Add(transform.position);
        }

        // Leaving the parent and rejoining it makes this object the parent's last child, so it
        // draws above its clones.
        transform.SetParent(parent.parent); // just for z order
        transform.SetParent(parent);

        StartCoroutine("Move");
    }

    IEnumerator Move()
    {
        int nCount = _listPos.Count;
        while(true) {
            _nIndex++;
            if (_nIndex >= NUMBER_ILLU) {
                _nIndex = 0;
            }

            // After this shift and the next line, _listPos[0] holds the current position and
            // _listPos[2] the oldest.
            for(int i=_listPos.Count-1; i>0; --i) {
                _listPos[i] = _listPos[i-1];
            }
            _listPos[0] = transform.position;
            for(int i=0; i<nCount; ++i) {
                // The newest position goes to the last-created clone, which draws on top.
                _listIllu[(nCount-1)-i].transform.position = _listPos[i];
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

}
