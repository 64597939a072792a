using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALTAVEX.UI {
    /// <summary>
    /// Shows m_sprites one after another on the Image of its object, m_frameInterval seconds each,
    /// looping while it is enabled.
    /// </summary>
    public class UISpriteAnimation : MonoBehaviour {
        public float m_frameInterval = 0.1f;
        public List<Sprite> m_sprites = new List<Sprite>();

        private int m_frameIndex;
        private float m_frameTime;

        /// <summary>
        /// Shows the frame at index and restarts its time.
        /// </summary>
        public void SetToFrameOfIndex(int index) {
            m_frameIndex = index;
            m_frameTime = 0;
            GetComponent<Image>().sprite = m_sprites[index];
        }

        void Update() {
            if (m_sprites.Count == 0) {
                return;
            }
            m_frameTime += Time.deltaTime;
            while (m_frameTime >= m_frameInterval) {
                m_frameTime -= m_frameInterval;
                m_frameIndex = (m_frameIndex + 1) % m_sprites.Count;
            }
            GetComponent<Image>().sprite = m_sprites[m_frameIndex];
        }
    }
}
