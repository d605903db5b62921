namespace EPDB_GalbelorPartDataBase
{
    //tags for Copy or New MPN Creation or Editing
    public enum MPNCopyMODE
    {
        /// <summary>
        /// None is 0, so an unset field reads as None.
        /// </summary>
        None=0,
        Copy=1,
        CopyNew = 2,
    }
    
}
