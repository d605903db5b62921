using System;
using System.Windows.Forms;
using System.Drawing;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Copied on assignment, so change the stored copy, not a local one.
    /// </summary>
    public struct STParamsButton
    {
        public int                  m_iIndex;           //button id
        public string               m_strBtnText;       //text
        public string               m_strToolTipText;   //tooltip
        /// <summary>
        /// Defaults to false, so a default instance starts disabled.
        /// </summary>
        public bool                 m_bEnable;          //button enabled or disabled
        public Action               m_ActButton;        //event for the click button

        public bool                 m_bHide;            //allow to hide a button or other UI component

        public int                  m_relWidth;
        public System.Drawing.Icon  m_icon;
    }
}
