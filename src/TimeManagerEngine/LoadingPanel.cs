/*
 * Loading overlay whose window-show callbacks drive an Animation: "Show" plays when showing
 * starts, and "Hide" plays once showing finishes.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class LoadingPanel : wqWindowCustomClip 
	{
	    private Animation m_Animation;

	    private bool m_Show = false;
	    private bool m_Hide = false;

	    protected override void Awake()
	    {
	        m_Animation = GetComponent<Animation>();
	    }

	    protected override void OnStartShow()
	    {
	        m_Animation.Play("Show");   
	    }

	    protected override void OnFinishShow()
	    {
	        m_Animation.Play("Hide");    
	    }
	}
}
