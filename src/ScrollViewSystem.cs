/*
 * Moves a scroll panel's clip range between preset positions. m_ScrollPos is stepped up or down
 * and then clamped. SetScrollView applies m_scrollSet[position] only for the MINE tab at FULL_UP
 * or MID_UP.
 */
using UnityEngine;

public class ScrollViewSystem : MonoBehaviour 
{
  public enum eTabType
  {
    MINE = 0,
    BOYS,
    Undefine,
  }
  private eTabType m_CurTabType = eTabType.MINE;
  
  ///スクロール CLIP
  public enum eScrollPos
  {
    FULL_UP = 0,
    MID_UP,
    CLOSE,
    MAXCOUNT,
  }

	private eScrollPos m_ScrollPos = eScrollPos.MID_UP;

	public Vector4[] m_scrollSet;  
	public UIPanel m_ScrollPanel;

  public void OnMyCloth()
  {
    m_CurTabType = eTabType.MINE;
    SetScrollPos();
  }
  
  public void OnBoysCloth()
  {
    m_CurTabType = eTabType.BOYS;
    m_ScrollPos = eScrollPos.FULL_UP;
  }

  public void OnUpTab()
  {
    // Enum arithmetic can step outside the defined values, so SetScrollPos clamps the position
    // back.
    m_ScrollPos--;
    SetScrollPos();
  } 

  public void OnDwonTab()
  {
    m_ScrollPos++;
    SetScrollPos();
  }
  public void OnFullUpScroll()
  {
    m_ScrollPos = eScrollPos.FULL_UP;
    SetScrollView();
  }

  public void SetScrollView()
  {
    if(m_CurTabType == eTabType.MINE)
    {
      switch(m_ScrollPos)
      {
      case eScrollPos.FULL_UP:
	  case eScrollPos.MID_UP:
        // m_scrollSet needs at least two entries, because the enum values index it at 0 and 1.
        m_ScrollPanel.clipRange = m_scrollSet[(int)m_ScrollPos];
        break;
      }
    }
  }
  
  private void SetScrollPos()
  {
    // Values below FULL_UP clamp to FULL_UP, and values at MAXCOUNT or above clamp to CLOSE. For
    // example, OnDwonTab from CLOSE stays at CLOSE.
    if(m_ScrollPos < 0)
      m_ScrollPos = eScrollPos.FULL_UP;
    else if(m_ScrollPos >= eScrollPos.MAXCOUNT)
      m_ScrollPos = eScrollPos.CLOSE;
    
    SetScrollView();
  }

}
