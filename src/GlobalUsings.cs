global using QuickJump;
