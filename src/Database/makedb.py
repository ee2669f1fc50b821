# Creates the program's two database files (SQLite files under the Jet names that PTMCSession
# opens) from schema.sql, as an installer would. A file that is already there is left alone.
import os
import sqlite3
import sys

schema, folder = sys.argv[1], sys.argv[2]
for name in ("LPMPDB.mdb", "LPMRDB.mdb"):
    path = os.path.join(folder, name)
    if os.path.exists(path):
        continue
    tmp = path + ".new"
    if os.path.exists(tmp):
        os.remove(tmp)
    con = sqlite3.connect(tmp)
    with open(schema, encoding="utf-8") as f:
        con.executescript(f.read())
    con.close()
    os.replace(tmp, path)
