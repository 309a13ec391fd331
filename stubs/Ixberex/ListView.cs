// Stand-in for the app framework (Ixberex): list views (IUListView, USimpleListView, UGridListView) and UListItemView.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>Base of a list cell component.</summary>
    public class UListItemView : MonoBehaviour
    {
    }

    /// <summary>
    /// A list on a ScrollRect. The cell template is the first object below the list that carries a
    /// UListItemView; it is hidden and cloned beside itself once a row by SetDataCount, each cell
    /// one template height below the previous one, and handed to the cell renderer.
    /// </summary>
    public class IUListView : MonoBehaviour
    {
        private Action<Transform, int> m_CellRenderer;
        private GameObject m_Template;
        private readonly List<GameObject> m_Cells = new List<GameObject>();

        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            EnsureInit();
            m_CellRenderer = renderer;
        }

        public void SetDataCount(int count)
        {
            EnsureInit();
            if (m_Template == null)
            {
                Log.w("[IUListView] no cell template under " + name);
                return;
            }
            float height = ((RectTransform)m_Template.transform).sizeDelta.y;
            for (int i = 0; i < count; i++)
            {
                if (i >= m_Cells.Count)
                {
                    GameObject cell = Object.Instantiate(m_Template, m_Template.transform.parent);
                    cell.name = m_Template.name + "_" + i;
                    cell.transform.localPosition = m_Template.transform.localPosition - new Vector3(0, height * i, 0);
                    m_Cells.Add(cell);
                }
                m_Cells[i].SetActive(true);
                if (m_CellRenderer != null)
                {
                    m_CellRenderer(m_Cells[i].transform, i);
                }
            }
            for (int i = count; i < m_Cells.Count; i++)
            {
                m_Cells[i].SetActive(false);
            }
        }

        public Transform GetCellRootByIndex(int index)
        {
            return m_Cells[index].transform;
        }

        private void EnsureInit()
        {
            gameObject.AddMissingComponent<ScrollRect>();
            if (m_Template != null)
            {
                return;
            }
            foreach (UListItemView view in GetComponentsInChildren<UListItemView>(true))
            {
                if (view.gameObject != gameObject)
                {
                    m_Template = view.gameObject;
                    m_Template.SetActive(false);
                    return;
                }
            }
        }
    }

    public class USimpleListView : IUListView
    {
    }

    public class UGridListView : IUListView
    {
    }
}
