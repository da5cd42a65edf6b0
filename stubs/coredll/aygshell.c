/* Stand-in of the Windows CE shell library aygshell.dll (libaygshell.so), for the desktop build
 * under Mono on Linux. The desktop has no CE full-screen switch: SHFullScreen does nothing and
 * reports success. */
int SHFullScreen(void *hwnd, int state) { return 1; }
