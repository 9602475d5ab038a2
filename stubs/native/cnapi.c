/* Stand-in for the civil API library (cnapi.3.0.dll): only its roadway designer standalone flag, which the
   terrain file providers save, set around a native read or write, and restore. */
static int s_standAlone = 0;

int CNAPIIsRoadwayDesignerStandAlone (void)
{
    return s_standAlone;
}

void CNAPISetRoadwayDesignerStandAlone (int bStandAlone)
{
    s_standAlone = bStandAlone;
}
