// Stand-in for the game's server: a socket.io server on 127.0.0.1:<port> (first argument).
// Each stdin line ["event", payload] goes to the connected clients (kept until one connects);
// each event a client sends is printed on stdout as one line ["event", ...args]. No game rules.
const http = require("http").createServer();
const io = new (require("socket.io").Server)(http);
const port = Number(process.argv[2]);
const waiting = [];

function send(line) {
  try {
    const [name, ...args] = JSON.parse(line);
    io.emit(name, ...args);
  } catch (e) {
    console.error("bad line: " + line);
  }
}

io.on("connection", (socket) => {
  console.error("connected " + socket.id);
  socket.onAny((name, ...args) => console.log(JSON.stringify([name, ...args])));
  socket.on("disconnect", () => console.error("disconnected " + socket.id));
  while (waiting.length > 0) send(waiting.shift());
});

require("readline").createInterface({ input: process.stdin }).on("line", (line) => {
  if (line.trim() === "") return;
  if (io.of("/").sockets.size > 0) send(line);
  else waiting.push(line);
});

http.listen(port, "127.0.0.1", () => console.error("listening on 127.0.0.1:" + port));
