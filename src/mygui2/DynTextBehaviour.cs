/*
 * Refreshes a UI Text by calling a handler at most once every time_wait seconds and writing the
 * string it returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace mygui2
{
    [RequireComponent(typeof(Text))]
    public class DynTextBehaviour : MonoBehaviour
    {
        Text _text;
        GetDynTextHandler _handler;
        object _data;
        float _time_wait;
        float _time_next;

        public DynTextBehaviour()
        {
        }

        public void Init(GetDynTextHandler handler, object data, float time_wait)
        {
            _text = GetComponent<Text>();
            _handler = handler;
            _data = data;
            _time_wait = time_wait;
            // Zero makes the first Update after Init refresh at once; Init must run before any
            // Update, because Update uses _text and _handler.
            _time_next = 0;
        }

        void Update()
        {
            if (Time.time >= _time_next)
            {
                _time_next = Time.time + _time_wait;
                _text.text = _handler(_text, _data);
            }
        }
    }
}
