# Stand-in for the update server's FTP side, started by stubs/update-server.sh: anonymous and read-only, it
# serves the folder given on 127.0.0.1:21 with Debian's python3-pyftpdlib. Transfers are binary from the
# login on, as Mono's FtpWebRequest asks for SIZE without setting a type first.
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class BinaryHandler(FTPHandler):
    def on_login(self, username):
        self._current_type = 'i'


BinaryHandler.authorizer = DummyAuthorizer()
BinaryHandler.authorizer.add_anonymous(sys.argv[1])
FTPServer(('127.0.0.1', 21), BinaryHandler).serve_forever()
