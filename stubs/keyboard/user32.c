/* Stand-in for the keyboard call of Windows' USER32.DLL, which Mono loads as libUSER32.DLL.so:
   no key is ever pressed on this host. */
short GetAsyncKeyState(int key)
{
    (void)key;
    return 0;
}
