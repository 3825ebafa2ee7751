/* Stand-in for the handheld's coredll.dll: the three calls the game declares. There is no
 * hardware button or speaker here, so each does nothing and reports success. */
int RegisterHotKey(void *hWnd, int id, int modifiers, int key) { return 1; }
int UnregisterFunc1(int modifiers, int keyID) { return 1; }
int PlaySound(const void *sound, void *module, int flags) { return 1; }
